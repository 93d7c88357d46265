/*
 * Shows a task's rewards for two seconds, then hides both itself and the whole info window.
 */
using UnityEngine;
using System.Collections;

public class UIInfoWindowTaskRewardsPan : MonoBehaviour
{
    public NewObjectPooler newObjectPooler;

    public void Show(Task data)
    {
        gameObject.SetActive(true);
        SetData(data);
        StartCoroutine(IHide());
    }

    IEnumerator IHide()
    {
        yield return new WaitForSeconds(2);

        Hide();
        UIInfoWindow.Instance.Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(Task data)
    {
        // The pool is reset first. Then one pooled object is activated and filled for each
        // rewardData entry, so an empty list adds no items.
        newObjectPooler.Reset();

        for (int i = 0; i < data.rewardData.Count; i++)
        {
            GameObject tempgo = newObjectPooler.GetPooledGameObject();
            tempgo.SetActive(true);
            UITaskRewardItem item = tempgo.GetComponent<UITaskRewardItem>();
            item.setData(data.rewardData[i]);

        }
    }
}
