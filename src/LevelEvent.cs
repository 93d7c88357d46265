/*
 * Handles a click on a level button on the level-select screen. For an unlocked level, it creates
 * a start panel under Canvas/Main/Levels, titles it and hands the level and a props path to the
 * StartLevelEvent on its start button. It then fills each prop's owned count from the save and
 * adds one target icon per level goal under the same Props node. For a locked level it only logs.
 * CanPlayTurnPageAnim just raises the page-turn flag on ScrollPage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class LevelEvent : MonoBehaviour
{
    public Level level;
    public GameObject LevelUI;
    public GameObject TargetPrefab;
    public List<Texture2D> Target_Images;
    public Text NumberScoreText;
    public void OnClick() 
    {
        // A locked level creates no panel.
        if (level.UnLock == true)
        {
            Debug.Log("准备进入关卡：" + level.Name);
            GameObject go_Start = Instantiate(LevelUI);
            // Passing false keeps the prefab's local layout instead of its world position.
            go_Start.transform.SetParent(GameObject.Find("Canvas/Main/Levels").transform,false);
            go_Start.transform.Find("Tittle/Text").GetComponent<Text>().text = "关卡"+level.Name;
            go_Start.SetActive(true);
            // The start button later finds the props with GameObject.Find on this path, which
            // resolves only because the panel is renamed "LevelStart" below; if more than one such
            // panel exists, Find may return any of them.
            go_Start.transform.Find("StartBtn").GetComponent<StartLevelEvent>().level = level;
            go_Start.transform.Find("StartBtn").GetComponent<StartLevelEvent>().go_Props_path = "Canvas/Main/Levels/LevelStart/Props";
            Debug.Log("i found it");
            // This replaces the "(Clone)" suffix so the path given to the start button matches.
            go_Start.transform.name = "LevelStart";
            Transform propsParentTransform = go_Start.transform.Find("Props").transform;
            // Each prop on the panel gets its owned count from the save: an owned prop is free.
            foreach (Prop prop in propsParentTransform.gameObject.GetComponentsInChildren<Prop>())
                prop.PropNums = PersonSystem.LoadOneProps(prop.PropType).PropNums;
            // Goals are loaded by level number, and level.Name must parse as an int.
            List<Aim> aims = GlobalSystem.LoadAimInfo(int.Parse(level.Name));
            for (int i = 0; i < aims.Count; i++)
            {
                print(aims[i].aimType );
                print(aims[i].aimScore);
                print(aims[i].aimNums);
                GameObject go = Instantiate(TargetPrefab);
                go.transform.name = "TargetImPrefabs";
                // Target_Images is indexed by type from ORANGE at 0 to AIMSCORE at 7, so it needs
                // eight textures; each sprite covers the whole texture with a centred pivot, and a
                // type not listed keeps the prefab's image and text.
                switch (aims[i].aimType)
                {
                    case Ball.FRUIT_TYPE.ORANGE:
                        {
                            Sprite sp = Sprite.Create(Target_Images[0], new Rect(0, 0, Target_Images[0].width,Target_Images[0].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.PINK:
                        {
                            Sprite sp = Sprite.Create(Target_Images[1], new Rect(0, 0, Target_Images[1].width, Target_Images[1].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.PURPLE:
                        {
                            Sprite sp = Sprite.Create(Target_Images[2], new Rect(0, 0, Target_Images[2].width, Target_Images[2].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.RED:
                        {
                            Sprite sp = Sprite.Create(Target_Images[3], new Rect(0, 0, Target_Images[3].width, Target_Images[3].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.TURQUOISE:
                        {
                            Sprite sp = Sprite.Create(Target_Images[4], new Rect(0, 0, Target_Images[4].width, Target_Images[4].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.GREEN:
                        {
                            Sprite sp = Sprite.Create(Target_Images[5], new Rect(0, 0, Target_Images[5].width, Target_Images[5].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.AIM:
                        {
                            Sprite sp = Sprite.Create(Target_Images[6], new Rect(0, 0, Target_Images[6].width, Target_Images[6].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image/Text").GetComponent<Text>().text = aims[i].aimNums + "";
                            break;
                        }
                    case Ball.FRUIT_TYPE.AIMSCORE:
                        {
                            // A score goal replaces the panel caption and shows aimScore in place
                            // of the count badge.
                            go_Start.transform.Find("NumberScoreText").GetComponent<Text>().text = "限时达到得分";
                            Sprite sp = Sprite.Create(Target_Images[7], new Rect(0, 0, Target_Images[7].width, Target_Images[7].height), new Vector2(0.5f, 0.5f));
                            go.GetComponent<Image>().sprite = sp;
                            go.transform.Find("Image").gameObject.SetActive(false);
                            go.transform.Find("txt_AimScore").gameObject.SetActive(true);
                            go.transform.Find("txt_AimScore").GetComponent<Text>().text = aims[i].aimScore + "";
                            break;
                        }
                }
                // Icons sit under Props next to the prop components that the start button later
                // walks through.
                go.transform.SetParent(propsParentTransform, false);
            }
        }
        else
        {
            Debug.Log("抱歉！当前关卡尚未解锁~！");
        }
    }

    public void CanPlayTurnPageAnim()
    {
        ScrollPage.Instance.CanPlayAni = true;
    }
}
