/*
 * Singleton popup that opens its menu on Show and closes it 1.5 seconds later through IHide; Hide
 * closes it at once.
 */
using UnityEngine;
using System.Collections;

public class UIInfoWindowSimple : MonoBehaviour 
{
    private static UIInfoWindowSimple instance;
    public static UIInfoWindowSimple Instance { get { return instance; } }

    public GameObject go_Menu;

    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void Show()
    {
        go_Menu.SetActive(true);
        // Each Show starts its own timer, so an earlier call's timer can close a popup shown again
        // within 1.5 seconds.
        StartCoroutine(IHide());
    }

    public void Hide()
    {
        go_Menu.SetActive(false);
    }

    IEnumerator IHide()
    {
        yield return new WaitForSeconds(1.5f);

        Hide();
    }
}
