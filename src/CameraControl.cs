using UnityEngine;

public class CameraControl : MonoBehaviour
{
    private float device_width;
    private float device_height;

    public float standard_width = 600;
    public float standard_height = 800;

    private void Awake()
    {
        device_width = Screen.width;
        device_height = Screen.height;
    }

    void Update()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Center");
        // Pins the "Center" object every frame; orbiting balls steer toward it.
        go.transform.position = new Vector3(0, Tags.CENTER_POSITION_Y, 0);

        Physicalpower.TimeSeconds -= Time.deltaTime;
        if (Physicalpower.TimeSeconds <= 0)
        {
            // Each minute tick takes 60 seconds, as in the menu's clock.
            Physicalpower.TimeSeconds += 60;
            Physicalpower.TimeMinute--;
            // A heart is added when minute 0 runs out, four minutes after the last, and the count
            // is saved on every tick.
            if (Physicalpower.TimeMinute < 0)
            {
                Physicalpower.heartnum++;
                Physicalpower.TimeMinute = 3;
            }
            PlayerPrefs.SetInt("tili", Physicalpower.heartnum);
        }
    }
    /// <summary>
    /// Only narrower screens than 600:800 enlarge the camera; e.g. a 450:800 screen gives
    /// 0.75/0.5625 ≈ 1.33.
    /// </summary>
    private void SetCameraSize()
    {

        float needWidth = 0;
        //屏幕等比缩小 UI需要显示的宽高比
        float standardAspect = standard_width / standard_height; //这部分宽高比例与屏幕宽高比的比例
        float deviceAspect = device_width / device_height;
        if (deviceAspect < standardAspect)
        {
            needWidth = standardAspect / deviceAspect;
            Camera.main.orthographicSize = needWidth;
        }
        //屏幕等比放大就不用改动Camera的size
    }
}
