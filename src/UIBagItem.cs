/*
 * Shows one bag slot: it activates the prop display, passes the prop to the click handler, and
 * shows its count and icon. Hide blanks the slot while its object stays in the grid.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包道具
/// </summary>
public class UIBagItem : MonoBehaviour {

    public Image img_Icon;
    /// <summary>
    /// Six icons in Tags.Props order: BOOM, ADDSTEPS, CHANGE, XPOWER, XXPOWER, XXXPOWER; unlisted
    /// types use index 0.
    /// </summary>
    public Sprite[] sprite_icons;
    public Text txt_Nums;
    public GameObject go_Prop;
    Prop data;
    public UIBagItemOperationManager itemOperationManager;
    public void SetData(Prop _data)
    {
        data = _data;
        Show();
        // The click handler needs the prop so a tap can open its explanation.
        itemOperationManager.SetData(_data);
        txt_Nums.text = _data.PropNums+"";
        img_Icon.sprite = GetPropIcon(_data.PropType.ToString());
    }

    void Show()
    {
        go_Prop.SetActive(true);
    }

    public void Hide()
    {
        go_Prop.SetActive(false);
    }
    Sprite GetPropIcon(string icon)
    {
        // Enum.Parse throws if the PropType name is not defined in Tags.Props.
        switch ((Tags.Props)System.Enum.Parse(typeof(Tags.Props), icon))
        {
            case Tags.Props.BOOM:
                return sprite_icons[0];
            case Tags.Props.ADDSTEPS:
                return sprite_icons[1];
            case Tags.Props.CHANGE:
                return sprite_icons[2];
            case Tags.Props.XPOWER:
                return sprite_icons[3];
            case Tags.Props.XXPOWER:
                return sprite_icons[4];
            case Tags.Props.XXXPOWER:
                return sprite_icons[5];
            default:
                return sprite_icons[0];
        }
    }
}
