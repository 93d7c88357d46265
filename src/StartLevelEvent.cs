using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a level for 5 stamina. Shows ads every sixth start when ads are enabled.
/// </summary>
public class StartLevelEvent : MonoBehaviour
{
    public Level level;
    public string go_Props_path;
    public void OnClick() 
    {
        // With less than 5 stamina, a level scene returns to Main with a command to reopen this
        // level's chooser, and Main opens the add-power window.
        if (Physicalpower.heartnum - Tags.PHYSICALPOWER_NEED < 0)
        {
            Debug.Log("体力不足，无法开始游戏。。");
            if (Application.loadedLevelName != "Main")
            {
                DataCache.Instance.Command = Tags.CommandType.SHOWCHOOSELEVEL + "@" + level.Name;
                SceneManager.LoadScene("Main");
            }
            else
            {
                UIAddPower.Instance.Onclick_Show();
            }
           
            return;
        }
        Physicalpower.heartnum -= Tags.PHYSICALPOWER_NEED;
        PlayerPrefs.SetInt("tili", Physicalpower.heartnum);
        Debug.Log("准备进入关卡：" + level.Name);
        PlayerPrefs.SetInt("Levelnum", int.Parse(level.Name));
        DataCache.Instance.Reset();
        // Props under the start panel are copied into the level cache after Reset. A chosen prop
        // that is not owned is bought with silver and added to the save, which the level's prop
        // bar reads.
        GameObject GameObject_PropsParentTransform = GameObject.Find(go_Props_path);
        for (int i = 0; i < GameObject_PropsParentTransform.transform.childCount; i++)
        {
            Prop NowProp = GameObject_PropsParentTransform.transform.GetChild(i).GetComponent<Prop>();
            DataCache.Instance.PropsWhenInLevel.Add(NowProp);
            if (NowProp != null && NowProp.isChoosed && NowProp.PropNums <= 0)
            {
                PersonSystem.SetMoney(Tags.YINBI, -NowProp.Price);
                PersonSystem.SetProps(NowProp.PropType, 1);
            }
        }

        Physicalpower.Instance.SetPower();
        if (PersonSystem.ifShowAds())
        {
            DataCache.Instance.GameNums++;
            // After the sixth counted start the remove-ads window takes over: it counts down, then,
            // unless removal was paid for, shows the ad (whose close loads the level) and resets
            // the counter. The scene is not loaded here.
            if (DataCache.Instance.GameNums > Tags.PLAYADS_PERCE_TIMES)
            {
                UIRemoveAdsWindow.Instance.Show(level.Name);
                return;
            }
        }
        SceneManager.LoadScene("level" + level.Name);
    }

    public void Onclick_BacktoMenu() 
    {
        SceneManager.LoadScene("Main");
    }

}
