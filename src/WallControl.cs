/*
 * Fits the play-area walls to the screen at start-up using the main orthographic camera. The side
 * walls go to the left and right view edges. The top wall's y is set from the camera's
 * half-height.
 */
using UnityEngine;

public class WallControl : MonoBehaviour {
    static WallControl instance;
    public static WallControl Instance
    {
        get
        {
            return instance;
        }
    }
    public GameObject LeftWall;
    public GameObject RightWall;
    public GameObject go_TopWall;
    Camera theCamera;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        #region 围墙适配
        // Falls back to Camera.main when no camera is set; the adjustment needs an orthographic
        // camera to give view-edge positions.
        if (!theCamera)
            theCamera = Camera.main;
        Debug.Log(theCamera.aspect+"  "+theCamera.orthographicSize);
        // y is 0.62 times the camera's half-height, e.g. 3.1 when orthographicSize is 5; x and z
        // are copied from the wall's world position.
        go_TopWall.transform.localPosition = new Vector3(go_TopWall.transform.position.x, theCamera.orthographicSize * 0.62f, go_TopWall.transform.position.z);
        // Half-width is aspect × half-height: aspect 0.5625 with size 5 puts the left wall at x =
        // −2.8125 and the right wall at +2.8125.
        LeftWall.transform.position = new Vector3(-1 * theCamera.aspect * theCamera.orthographicSize, LeftWall.transform.position.y, LeftWall.transform.position.z);
        RightWall.transform.position = new Vector3( theCamera.aspect * theCamera.orthographicSize, RightWall.transform.position.y, RightWall.transform.position.z);
        #endregion
    }
}
