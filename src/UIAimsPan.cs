/*
 * Lays out goal items from the pool. The score goal is not drawn as an item; on first load its
 * count and score are passed to UITime.Show.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAimsPan : MonoBehaviour {

    public NewObjectPooler newObjectPooler;
    public void SetData(List<Aim> datas, bool firstLoad)
    {
        // Reset before refilling, so items from the previous render are reused for the new counts.
        newObjectPooler.Reset();
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].aimType == Ball.FRUIT_TYPE.AIMSCORE)
            {
                if(firstLoad)
                {
                    UITime.Instance.Show(datas[i].aimNums, datas[i].aimScore);
                }
                // Skips pooling for the score goal on every render, including later refreshes.
                continue;
            }
            
            GameObject go = newObjectPooler.GetPooledGameObject();
            go.SetActive(true);
            UIAimItem aimItem = go.GetComponent<UIAimItem>();
            aimItem.SetData(datas[i]);
        }
    }
}
