/*
 * Drives two UI components built by hand rather than loaded from a scene. The mail list panel is
 * fed through SetData twice, to check that its pooled rows are reused, hidden and sized. The
 * simple info popup is run frame by frame to find when its menu hides. Each test builds its
 * objects inside Host callbacks and keeps references in locals for the assertions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListAndPopupTests : EngineTest
{
    /// <summary>
    /// The gift value matches the sprite the row prefab loads. The assertions below show that a
    /// read mail hides the row's IsRead marker and an unread one shows it.
    /// </summary>
    static Email Mail(string id, bool read)
    {
        return new Email { id = id, title = "邮件" + id, time = "2026-12-13", gift = "BOOM", isRead = read };
    }

    [Fact]
    public void MailListReusesPooledRowsAndHidesTheSurplus()
    {
        UIEmailsPan pan = null;
        // The row prefab wires every field a mail row uses: the title and time texts, the IsRead
        // marker, a gift Image on the row itself and a one-sprite icon array. The panel's pooler
        // hands out copies of this row.
        GameObject row = Host.AddPrefab(null, () =>
        {
            GameObject r = new GameObject("EmailItem", typeof(RectTransform));
            UIEmailItem item = r.AddComponent<UIEmailItem>();
            item.txt_Title = new GameObject("Title").AddComponent<Text>();
            item.txt_Time = new GameObject("Time").AddComponent<Text>();
            item.txt_Title.transform.SetParent(r.transform);
            item.txt_Time.transform.SetParent(r.transform);
            item.go_IsRead = new GameObject("IsRead");
            item.go_IsRead.transform.SetParent(r.transform);
            item.img_Gift = r.AddComponent<Image>();
            item.icons = new[] { Resources.Load<Sprite>("Sprites/Props/BOOM") };
            return r;
        });
        Host.Build(() =>
        {
            GameObject list = new GameObject("Emails", typeof(RectTransform));
            pan = list.AddComponent<UIEmailsPan>();
            // Content is the list's own RectTransform, so the height the panel sets can be read
            // back through pan.content.
            pan.content = (RectTransform)list.transform;
            pan.gridLayoutGroup = list.AddComponent<GridLayoutGroup>();
            pan.gridLayoutGroup.cellSize = new Vector2(600, 120);
            pan.newObjectPooler = list.AddComponent<NewObjectPooler>();
            pan.newObjectPooler.pooledObject = row;
        });

        pan.SetData(new List<Email> { Mail("0", false), Mail("1", true), Mail("2", false) });
        // The first three rows are kept so the second, shorter SetData can be checked for reusing
        // them instead of adding children.
        Transform[] firstRows = { pan.transform.GetChild(0), pan.transform.GetChild(1), pan.transform.GetChild(2) };
        pan.SetData(new List<Email> { Mail("3", true), Mail("4", false) });

        // Three children remain after two mails, because the pool keeps the surplus row and
        // deactivates it.
        Assert.Equal(3, pan.transform.childCount);
        Assert.True(firstRows[0].gameObject.activeSelf);
        Assert.True(firstRows[1].gameObject.activeSelf);
        Assert.False(firstRows[2].gameObject.activeSelf);
        UIEmailItem reused = firstRows[0].GetComponent<UIEmailItem>();
        Assert.Equal("邮件3", reused.txt_Title.text);
        Assert.False(reused.go_IsRead.activeSelf);
        Assert.True(firstRows[1].GetComponent<UIEmailItem>().go_IsRead.activeSelf);
        // Two active rows at a cell height of 120 give 2 × 120 = 240; the hidden third row is not
        // counted.
        Assert.Equal(240, pan.content.sizeDelta.y);
    }

    [Fact]
    public void SimplePopupHidesItsMenuAfterOneAndAHalfSeconds()
    {
        UIInfoWindowSimple window = null;
        Host.Build(() =>
        {
            window = new GameObject("UIInfoWindowSimple").AddComponent<UIInfoWindowSimple>();
            window.go_Menu = new GameObject("Menu");
            window.go_Menu.transform.SetParent(window.transform);
            window.go_Menu.SetActive(false);
        });
        Assert.Same(window, UIInfoWindowSimple.Instance);

        window.Show();
        Assert.True(window.go_Menu.activeSelf);
        // Frame counts come from Host.FrameTime and are truncated. After 1.4 s the menu is still
        // up, and after a further 0.2 s (1.6 s in all) it is hidden, which brackets the 1.5 s
        // timeout.
        Host.Frames((int)(1.4f / Host.FrameTime));
        Assert.True(window.go_Menu.activeSelf);
        Host.Frames((int)(0.2f / Host.FrameTime));
        Assert.False(window.go_Menu.activeSelf);
    }
}
