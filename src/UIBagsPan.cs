/*
 * Fills the bag grid from the pool in rows of three. Owned props get a filled slot, and the
 * remaining slots are blanked. Blanking any slot also closes an open explanation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包列表
/// </summary>
public class UIBagsPan : MonoBehaviour
{

    public NewObjectPooler newObjectPooler;


    public void SetData(List<Prop> _datas)
    {
        newObjectPooler.Reset();
        // Always one more row than full rows: 4 props give (1 + 1) × 3 = 6 slots, 3 props also
        // give 6, and none gives 3.
        int tempCount = (_datas.Count / 3 + 1) * 3;
        for (int i = 0; i < tempCount; i++)
        {
            GameObject go = newObjectPooler.GetPooledGameObject();
            go.SetActive(true);
            // A prop with zero count gets a blank slot at its index, so it leaves a gap rather
            // than shifting later props.
            if (i < _datas.Count && _datas[i].PropNums > 0)
            {
            UIBagItem bagitem = go.GetComponent<UIBagItem>();
            bagitem.SetData(_datas[i]);
            }
            else
            {
                UIBagItem bagitem = go.GetComponent<UIBagItem>();
                bagitem.Hide();
                // Every redraw with at least one blank slot closes an open explanation.
                if(UIExplain.Instance.go_Menu.activeSelf)
                UIExplain.Instance.Hide();
            }
        }
    }
}
