/*
 * Fills the pay panel once, on the first frame PayUI is active. Each entry from
 * GlobalSystem.LoadGlobalPays gets a new prefab cell with the RMB icon on its buy button, a
 * picture, and count, price and extra-amount texts. isShow then stops any rebuild.
 */
using UnityEngine;

public class ShowRMBUIControl : MonoBehaviour 
{
	public GameObject PayUI;
	public bool isShow;
	public Transform  PayParent;
	public GameObject PropPrefab;
	public Texture2D[] RMB_Images;
	public Texture2D[] PropItemBgs;
	public Texture2D[] PropBgs;
	public Texture2D RMB;

	
	void Update () {
		if(isShow)return;
		if(PayUI.activeSelf)
		{
			System.Collections.Generic.List<Prop>  Pays = GlobalSystem.LoadGlobalPays();

			for(int i = 0;i<Pays.Count;i++)
			{
				GameObject propGameObject = Instantiate(PropPrefab);
				propGameObject.transform.SetParent(PayParent,false);
				propGameObject.GetComponent<Prop>().iniProp(Pays[i],-1);
				Sprite Money = Sprite.Create(RMB  ,new Rect(0, 0, RMB.width, RMB.height), new Vector2(0.5f,0.5f) );
				propGameObject.transform.Find("Buy_Btn/BtnImage").GetComponent<UnityEngine.UI.Image>().sprite = Money;

				// Pictures are taken by position, so RMB_Images needs at least Pays.Count
				// textures, in the same order as the pay entries.
				Sprite im =  Sprite.Create(RMB_Images[i],new Rect(0, 0, RMB_Images[i].width, RMB_Images[i].height), new Vector2(0.5f,0.5f) );
				propGameObject.transform.Find("Prop_Image").GetComponent<UnityEngine.UI.Image>().sprite =im;
				propGameObject.transform.Find("Num/NumText").GetComponent<UnityEngine.UI.Text>().text = "x"+Pays[i].PropNums.ToString();
				propGameObject.transform.Find("Buy_Btn/BtnText").GetComponent<UnityEngine.UI.Text>().text = Pays[i].Price.ToString();
				propGameObject.transform.Find("Img_Sale/Text").GetComponent<UnityEngine.UI.Text>().text = "赠送" + Pays[i].ExtraNums.ToString();
				

			}
			isShow = true;		
		}

	}
}
