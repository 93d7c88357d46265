/*
 * Resets the item pool, then activates and fills one pooled UITaskRewardItem per reward, in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITaskRewardsPan : MonoBehaviour
{
	public NewObjectPooler newObjectPooler;

	public void SetData(List<Reward> datas)
	{
		newObjectPooler.Reset();

		for (int i = 0; i < datas.Count; i++)
		{
			GameObject go = newObjectPooler.GetPooledGameObject();
			go.SetActive(true);
			UITaskRewardItem uiTaskRewardItem = go.GetComponent<UITaskRewardItem>();
			uiTaskRewardItem.setData(datas[i]);
		}
	}
}
