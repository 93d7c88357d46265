/*
 * Holds the Task that the info window's reward panel shows; SetData replaces it and GetData
 * returns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInfoWindowDataManager : MonoBehaviour
{
    Task taskdata = new Task();

    public UIInfoWindowDataManager() { }

    public void SetData(Task data)
    {
        taskdata = data;
    }

    public Task GetData()
    {
        return taskdata;
    }
}
