/*
 * One button in the in-game prop bar. SetData shows the stock count or the buy button and picks
 * the icon. A click plays a sound and then goes one of three ways. In guide mode it applies the
 * prop effect and advances the guide without spending stock. With stock left it applies the
 * effect, spends one unit through PersonSystem.UseProp and redraws itself. With no stock it opens
 * the buy window. Every click ends by activating the prop operation manager's mask.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

public class UIPropItem : MonoBehaviour
{
	public Text txt_PropNums;
	public Image img_Prop;
	public Sprite[] icons;
	public GameObject go_Buy;
	private Prop propData;

	public void SetData(Prop data)
	{
		propData = data;
		// At zero the count text is not written, so it keeps whatever it showed before while the
		// buy button is shown.
		if (data.PropNums != 0)
		{
			go_Buy.SetActive(false);
			txt_PropNums.text = data.PropNums.ToString();
		}
		else
		{
			go_Buy.SetActive(true);
		}
		img_Prop.sprite = this.GetPropIcon(data.PropType.ToString());
	}

	private Sprite GetPropIcon(string icon)
	{
		// Enum.Parse maps the prop type onto Tags.Props by name and throws ArgumentException for a
		// name Tags.Props lacks. Any other parsed value falls back to icons[0], so icons needs
		// three entries.
		switch((Tags.Props)Enum.Parse(typeof(Tags.Props),icon))
		{
		case Tags.Props.BOOM:
			return icons[0];
		case Tags.Props.ADDSTEPS:
			return icons[1];
		case Tags.Props.CHANGE:
			return icons[2];
		default:
			return icons[0];
		}
	}

	public void PropOnClick()
	{

		if (Sound.Instance.PlayVideo)
		{
			Sound.Instance.Play("泡泡破裂");
		}

		// In guide mode PropNums is neither checked nor lowered; each case only runs the effect
		// and sets the next guide state.
		if (GuideControl.Instance != null &&GuideControl.Instance.ShowGuide )
		{
			switch((Tags.Props)Enum.Parse(typeof(Tags.Props),propData.PropType.ToString()))
			{
			case Tags.Props.BOOM:
				Debug.Log("这是个炸弹");
				nextimage.Instance.isUseProps = true;
				Bow.Instance.TransformBombMat();
				if (GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
				{
					GuideControl.Instance.GuideState = Tags.GuideState.GUIDE07;
				}
				break;
			case Tags.Props.ADDSTEPS:
				Debug.Log("增加步数");
				GameManager.Instance.AddSteps(5);
				nextimage.Instance.ShowAll();
				if (GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
				{
					GuideControl.Instance.GuideState = Tags.GuideState.GUIDE09;
				}
				break;
			case Tags.Props.CHANGE:
				Debug.Log("变色果");
				nextimage.Instance.isUseProps = true;
				Bow.Instance.TransformChangeMat();
				if ( GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
				{
					GuideControl.Instance.GuideState = Tags.GuideState.GUIDE11;
				}
				break;
				
				
			default:
				break;
			}
		}
		else
		{
			if(GuideControl.Instance != null && GuideControl.Instance.go_btn_ShowGuide != null)
			{
				if(!GuideControl.Instance.go_btn_ShowGuide.GetComponent<Animator>().enabled)//动画播放完了
				{
					// The button's animator is turned back on and guide mode is left, but only
					// when the animator was off.
					GuideControl.Instance.go_btn_ShowGuide.GetComponent<Animator>().enabled = true;
					GuideControl.Instance.ShowGuide = false;
				}
			}

			// Each case decrements the local count and reruns SetData so the bar updates at once.
			// For example, PropNums 1 becomes 0 and the count gives way to the buy button.
			if (propData.PropNums > 0)
			{
				switch((Tags.Props)Enum.Parse(typeof(Tags.Props),propData.PropType.ToString()))
				{
				case Tags.Props.BOOM:
					Debug.Log("这是个炸弹");
					nextimage.Instance.isUseProps = true;
					Bow.Instance.TransformBombMat();
					PersonSystem.UseProp(Prop.PropTypes.BOOM);
					propData.PropNums--;
					SetData(propData);
					if (GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
					{
						GuideControl.Instance.GuideState = Tags.GuideState.GUIDE07;
					}
					break;
				case Tags.Props.ADDSTEPS:
					Debug.Log("增加步数");
					GameManager.Instance.AddSteps(5);
					nextimage.Instance.ShowAll();
					propData.PropNums--;
					SetData(propData);
					PersonSystem.UseProp(Prop.PropTypes.ADDSTEPS);
					if ( GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
					{
						GuideControl.Instance.GuideState = Tags.GuideState.GUIDE09;
					}
					break;
				case Tags.Props.CHANGE:
					Debug.Log("变色果");
					nextimage.Instance.isUseProps = true;
					Bow.Instance.TransformChangeMat();
					PersonSystem.UseProp(Prop.PropTypes.CHANGE);
					if ( GuideControl.Instance != null && GuideControl.Instance.ShowGuide )
					{
						GuideControl.Instance.GuideState = Tags.GuideState.GUIDE11;
					}
					propData.PropNums--;
					SetData(propData);
					break;
				default:
					break;
				}
			}
			else
			{
				// A count of zero or below opens the buy window with the base prop of this type,
				// passing 0 as the second argument.
				UIBuyWindowInfo.Instance.Show(GlobalSystem.LoadGlobalOneBaseProps(propData.PropType),0);
			}
		}

		
		UIProp.Instance.operationManager.go_Mask.SetActive(true);


	}
}
