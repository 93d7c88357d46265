/*
 * Shows one level goal: the remaining count while above zero or a completion mark at zero, plus an
 * icon chosen by goal type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAimItem : MonoBehaviour {
    public Image img_AimType;
    public Sprite[] icons;
    public GameObject go_Nums;
    public Text txt_Nums;
    public GameObject go_Complete;

    Aim data;
    public void SetData(Aim _data)
    {
        data = _data;
        // Both branches set both objects, so a reused pooled item never shows the count and the
        // completion mark together.
        if (_data.aimNums > 0)
        {
            txt_Nums.text = _data.aimNums +"";
            go_Nums.SetActive(true);
            go_Complete.SetActive(false);
                
        }
        else
        {
            ShowCompleteIcon();
        }

        img_AimType.sprite = GetIcon((int)_data.aimType);
    }

    void ShowCompleteIcon()
    {
        go_Nums.SetActive(false);
        go_Complete.SetActive(true);
    }
    /// <summary>
    /// Types 0–5 map to icons 0–5 and type 9 maps to icons[6], so seven sprites are needed; any
    /// other type falls back to icons[0].
    /// </summary>
    Sprite GetIcon(int aimType)
    {
        switch (aimType)
        {
            case 0: return icons[0];
            case 1: return icons[1];
            case 2: return icons[2];
            case 3: return icons[3];
            case 4: return icons[4];
            case 5: return icons[5];
            case 9: return icons[6];
            default: return icons[0];
        }
    }
}
