/*
 * Fills the next-level popup from the data manager's Level: the title, the start button's level
 * and prop path, and one target icon per aim loaded for that level. Icons left from an earlier
 * showing are removed by name before the new ones are built from TargetPrefab.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class UINextLevelWindowInfoOperationManager : MonoBehaviour {

    public UINextLevelWindowInfoDataManager dataManager;

    public Text NumberScoreText;

    public Text txt_LevelTittle;

    public GameObject TargetPrefab;

    public GameObject Parent;

    public GameObject btn_StartBtn;

    public Sprite[] Img_Props;

    private Level data;

   public void SetData()
    {
        data = dataManager.GetData();
        Debug.Log(data.Name + "..............");
        txt_LevelTittle.text = "关卡" + data.Name;
        // The start button gets this level together with a fixed hierarchy path string.
        btn_StartBtn.GetComponent<StartLevelEvent>().level = data;
        btn_StartBtn.GetComponent<StartLevelEvent>().go_Props_path = "Canvas/UINextLevelWindowInfo/GameObject/Menu/Props";
        // Level names are read as numbers, so a non-numeric Name throws here.
        List<Aim> aimList = GlobalSystem.LoadAimInfo(int.Parse(data.Name));
        // The icons of an earlier showing go first, so only this level's aims are shown.
        for (int i = 0; i < Parent.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indexes
            // stay valid while this loop runs.
            if (Parent.transform.GetChild(i).name == "TargetImPrefabs")
                Destroy(Parent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < aimList.Count; i++)
        {
            print(aimList[i].aimType);
            print(aimList[i].aimScore);
            print(aimList[i].aimNums);

            // Icons are appended under Parent; earlier ones were removed above.
            GameObject go = Instantiate(TargetPrefab);
            go.name = "TargetImPrefabs";
            // Fruit types map to Img_Props[0] through Img_Props[6], each showing the aim count.
            // Types not listed keep the prefab's sprite but are still added.
            switch (aimList[i].aimType)
            {
                case Ball.FRUIT_TYPE.ORANGE:
                    go.GetComponent<Image>().sprite = Img_Props[0];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.PINK:
                    go.GetComponent<Image>().sprite = Img_Props[1];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.PURPLE:
                    go.GetComponent<Image>().sprite = Img_Props[2];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.RED:
                    go.GetComponent<Image>().sprite = Img_Props[3];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.TURQUOISE:
                    go.GetComponent<Image>().sprite = Img_Props[4];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.GREEN:
                    go.GetComponent<Image>().sprite = Img_Props[5];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.AIM:
                    go.GetComponent<Image>().sprite = Img_Props[6];
                    go.transform.Find("Image/Text").GetComponent<Text>().text = aimList[i].aimNums + "";
                    break;
                case Ball.FRUIT_TYPE.AIMSCORE:
                    // A score aim hides the count image and shows the target score in txt_AimScore
                    // instead, using Img_Props[7].
                    NumberScoreText.text = "限时达到得分";
                    go.GetComponent<Image>().sprite = Img_Props[7];
                    go.transform.Find("Image").gameObject.SetActive(false);
                    go.transform.Find("txt_AimScore").gameObject.SetActive(true);
                    go.transform.Find("txt_AimScore").GetComponent<Text>().text = aimList[i].aimScore + "";
                    break;
                default:
                    break;
            }
            // Passing false keeps the prefab's local position and scale under Parent rather than
            // its world placement.
            go.transform.SetParent(Parent.transform, false);
        }
    }

}
