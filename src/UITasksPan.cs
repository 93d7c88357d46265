using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rebuilds the task rows and sizes the scroll content to fit them.
/// </summary>
public class UITasksPan : MonoBehaviour
{
	public NewObjectPooler newObjectPooler;
	public RectTransform content;
	public GridLayoutGroup gridLayoutGroup;

	public void SetData(List<Task> datas)
	{
		newObjectPooler.Reset();

		// Read once and shared by all rows.
		int stars = PersonSystem.GetStars();
		int levels = PersonSystem.GetPassedLevelNum();


		for (int i = 0; i < datas.Count; i++)
		{
			GameObject go = newObjectPooler.GetPooledGameObject();
			go.SetActive(true);
			UITaskItem uiTaskItem = go.GetComponent<UITaskItem>();
			uiTaskItem.SetData(datas[i],stars,levels);
		}

		// Height is n cells plus n-1 gaps. For example, 4 tasks with cell 200 and spacing 10 give
		// 830. With 0 tasks it is 0.
		content.sizeDelta = new Vector2(content.sizeDelta.x, gridLayoutGroup.cellSize.y * datas.Count + gridLayoutGroup.spacing.y*System.Math.Max(datas.Count-1, 0));
	}

}
