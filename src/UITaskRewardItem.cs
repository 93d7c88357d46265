/*
 * Shows one reward as X plus its count, with an icon chosen by reward type. Type 0 picks a prop
 * icon by prop type, type 1 a currency icon, and any other type moneyIcons[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class UITaskRewardItem : MonoBehaviour
{

	public Image img_Icon;
	public Text txt_Count;
	public Sprite[] propIcons;
	public Sprite[] moneyIcons;

	private Reward data;


	public void setData(Reward _data)
	{
		data = _data;
		txt_Count.text = "X"+_data.count.ToString();
		img_Icon.sprite = GetIcon(_data.rewardType,_data.prop);
	}

	Sprite GetIcon(int rewardType ,Prop prop)
	{
		switch(rewardType)
		{
		case 0:
			// Types 0 and 1 read fields of prop, so prop must be set for them; unknown prop types
			// and currencies fall back to the first prop icon or moneyIcons[1].
			switch(prop.PropType)
			{
			case Prop.PropTypes.BOOM:
				return propIcons[0];
			case Prop.PropTypes.ADDSTEPS:
				return propIcons[1];
			case Prop.PropTypes.CHANGE:
				return propIcons[2];
			default:
				return propIcons[0];
			}
		case 1:
			switch(prop.Money)
			{
			case Tags.JINBI:
				return moneyIcons[0];
			case Tags.YINBI:
				return moneyIcons[1];
			default:
				return moneyIcons[1];
			}
		default:
			return moneyIcons[1];
		}
	}
}
