/*
 * Fills the mail list from the pool, one row per mail. It then sets the scroll content's height to
 * fit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIEmailsPan : MonoBehaviour {

    public RectTransform content;
    public GridLayoutGroup gridLayoutGroup;
    public NewObjectPooler newObjectPooler;
    public void SetData(List<Email>datas)
    {
        newObjectPooler.Reset();
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = newObjectPooler.GetPooledGameObject();
            go.SetActive(true);
            UIEmailItem emailItem = go.GetComponent<UIEmailItem>();
            emailItem.setData(datas[i]);
        }
        // Height is cell height times count, for example 5 mails at 100 give 500; width is kept.
        content.sizeDelta=new Vector2(content.sizeDelta.x, gridLayoutGroup.cellSize.y* datas.Count);
    }
}
