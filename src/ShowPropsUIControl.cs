/*
 * Builds the store's prop list once, on the first frame StoreUI is active. It loads the global
 * props, creates one row prefab per three props and places prop cells under each row's Props
 * child. It then sets each cell's currency icon, picture, count and price. After that isShow stays
 * true, so later frames return at once.
 */
using UnityEngine;

public class ShowPropsUIControl : MonoBehaviour 
{
	public GameObject StoreUI;
	public bool isShow;
	public Transform  PropParent;
	public GameObject PropPrefabThree;
	public GameObject PropPrefab;
	public Texture2D[] Prop_Images;
	public Texture2D[] PropItemBgs;
	public Texture2D[] PropBgs;
	public Texture2D MoneyJinbi;
	public Texture2D MoneyYinbi;


	void Update () 
	{
		if(isShow)return;
		if(StoreUI.activeSelf)
		{
			System.Collections.Generic.List<Prop>  Props = GlobalSystem.LoadGlobalProps();
			// Ceiling division gives the row count: 7 props give (7+2)/3 = 3 rows, 6 give 2, and 0
			// give none.
			for(int i = 0;i<(Props.Count+2)/3;i++)
			{
				GameObject itemGameObject = Instantiate(PropPrefabThree);
				itemGameObject.transform.SetParent(PropParent,false);
				// Row i holds indices i*3 to i*3+2, cut at Props.Count, so the last row of 7 props
				// holds only index 6.
				for(int j=i*3;j<i*3+3&&j<Props.Count;j++)
				{
					GameObject propGameObject = Instantiate(PropPrefab);
					propGameObject.transform.SetParent(itemGameObject.transform.Find("Props").transform,false);
					propGameObject.GetComponent<Prop>().iniProp(Props[j],-1);
					// Any currency value other than Tags.JINBI gets the MoneyYinbi icon.
					if(Props[j].Money == Tags.JINBI)
					{
						Sprite Money = Sprite.Create(MoneyJinbi,new Rect(0, 0, MoneyJinbi.width, MoneyJinbi.height), new Vector2(0.5f,0.5f) );
						propGameObject.transform.Find("Buy_Btn/BtnImage").GetComponent<UnityEngine.UI.Image>().sprite = Money;
					}
					else
					{
						Sprite Money = Sprite.Create(MoneyYinbi,new Rect(0, 0, MoneyYinbi.width, MoneyYinbi.height), new Vector2(0.5f,0.5f) );
						propGameObject.transform.Find("Buy_Btn/BtnImage").GetComponent<UnityEngine.UI.Image>().sprite = Money;
					}
					for(int k=0;k<Prop_Images.Length;k++)
					{
						// Textures are matched by name against the prop type's enum name. Picture,
						// count and price are set only on a match, so a prop with no matching
						// texture keeps the prefab's defaults.
						if(Prop_Images[k].name == Props[j].PropType.ToString()) 
						{
							Sprite im =  Sprite.Create(Prop_Images[k],new Rect(0, 0, Prop_Images[k].width, Prop_Images[k].height), new Vector2(0.5f,0.5f) );
							propGameObject.transform.Find("Prop_Image").GetComponent<UnityEngine.UI.Image>().sprite =im;
							propGameObject.transform.Find("Num/NumText").GetComponent<UnityEngine.UI.Text>().text = "x"+Props[j].PropNums.ToString();
							propGameObject.transform.Find("Buy_Btn/BtnText").GetComponent<UnityEngine.UI.Text>().text = Props[j].Price.ToString();
						}
						else
						{
							
						}
					}

				}
			}
			isShow = true;		
		}
	
	}
}
