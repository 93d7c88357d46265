/*
 * Shows one mail row: title, time, an unread marker and a gift icon from the gift's name. Reading
 * sends a read request with the mail's id and opens a simple info window; the row's own marker is
 * not changed here.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Email item
/// </summary>
public class UIEmailItem : MonoBehaviour {

    public Text txt_Title;
    public Text txt_Time;
    public GameObject go_IsRead;
    public Image img_Gift;
    public Sprite[] icons;

    Email emailData;
    public void setData(Email data)
    {
        emailData = data;
        txt_Time.text = data.time;
        txt_Title.text = data.title;
        CheckIsRead(data.isRead);
        img_Gift.sprite = GetGiftIcon(data.gift);
    }

    /// <summary>
    /// The marker is shown for unread mail and hidden for read mail.
    /// </summary>
    void CheckIsRead(bool isRead)
    {
        if(isRead)
        {
            go_IsRead.SetActive(false);
        }
        else
        {
            go_IsRead.SetActive(true);
        }
    }
    public void OnBtnReadClick()
    {
        Test.Instance.ReadEmailRequest(emailData.id);
        UIInfoWindowSimple.Instance.Show();
    }

    /// <summary>
    /// Only BOOM, ADDSTEPS and CHANGE have their own icons; any other defined Tags.Props name uses
    /// icons[0], and Enum.Parse throws for an undefined name.
    /// </summary>
    Sprite GetGiftIcon(string icon)
    {
        switch ((Tags.Props)System.Enum.Parse(typeof(Tags.Props), icon))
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
}
