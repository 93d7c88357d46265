using UnityEngine;

public class Launch : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Placed in screen pixels: centred horizontally, 6% up from the bottom.
        transform.position = new Vector3(Screen.width * Tags.SCREEN_WIDTH, Screen.height * Tags.SCREEN_HEIGHT, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
