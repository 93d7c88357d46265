/*
 * Rebuilds the prop bar from a list. The pool is reset, then each BOOM, ADDSTEPS or CHANGE entry
 * gets a pooled item filled by UIPropItem.SetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPropsPan : MonoBehaviour
{

	public NewObjectPooler newObjectPooler;

	public void SetData(List<Prop> datas)
	{
		newObjectPooler.Reset();
		for (int i = 0; i < datas.Count; i++)
		{
			switch(datas[i].PropType)
			{
			// BOOM falls through into the shared ADDSTEPS/CHANGE branch; XPOWER, XXPOWER, XXXPOWER
			// and NUM get no item.
			case Prop.PropTypes.BOOM:	
				
			case Prop.PropTypes.ADDSTEPS:	
			case Prop.PropTypes.CHANGE:	
				GameObject go_UIOneProp=newObjectPooler.GetPooledGameObject();
				go_UIOneProp.SetActive(true);
				UIPropItem uiPropItem = go_UIOneProp.GetComponent<UIPropItem>();
				uiPropItem.SetData(datas[i]);
				break;
				
			case Prop.PropTypes.XPOWER:	
				

				break;
			case Prop.PropTypes.XXPOWER:
				
				
				break;
			case Prop.PropTypes.XXXPOWER:	
				
				
				break;
			case Prop.PropTypes.NUM:	
				
				
				break;
			default:
				break;
			}
		}
	}

}
