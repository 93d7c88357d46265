using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class quit : MonoBehaviour
{

    public Button returnkey;//返回按钮

    private static UnityEngine.Events.UnityAction ag;

    // Use this for initialization
    void Start()
    {
        // On entering a level, isOnAdd is reset; leaving through the button clears it again so the
        // Main scene can grant its bonus.
        Physicalpower.isOnAdd = true;
        returnkey.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Main");
            Physicalpower.isOnAdd = false;
        });
    }


    // Update is called once per frame
    void Update()
    {


    }
}
