/*
 * Builds one pooled row per purchasable energy prop. For each row it finds the player's owned
 * entry with the same PropType, so the row can show a count and use button or a price and buy
 * button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 增加能量panel
/// </summary>
public class UIAddPowersPan : MonoBehaviour {
    public NewObjectPooler newObjectPooler;

    public void SetData(List<Prop> datas,List<Prop> PersonDatas)
    {
        // Reset is called before taking objects, so rows from the previous fill are reused instead
        // of added on top.
        newObjectPooler.Reset();
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = newObjectPooler.GetPooledGameObject();
            go.SetActive(true);
            // A newly constructed Prop is passed when the player owns none of this type.
            Prop _Person = new Prop();
            for (int j = 0; j < PersonDatas.Count; j++)
            {
                if(datas[i].PropType == PersonDatas[j].PropType)
                {
                    // If several owned entries share the type, the last one in the list wins.
                    _Person = PersonDatas[j];
                }

            }

            UIAddPowersPanItem panitem = go.GetComponent<UIAddPowersPanItem>();
            panitem.SetData(datas[i], _Person);
        }
    }
}
