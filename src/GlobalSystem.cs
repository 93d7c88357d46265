/*
 * Reads game data from a Properties.xml document (store props, currency packs, base props and
 * level settings) and maps its elements onto Prop, Level and Aim objects. Every loader calls
 * LoadXmlDoc afresh, so each call rereads the file. On first use, LoadXmlDoc seeds that file from
 * the bundled Properties resource. Numeric attributes go through int.Parse and float.Parse, so an
 * element missing a required attribute makes the loader throw: GetAttribute yields an empty
 * string, which the parse rejects.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class GlobalSystem {
	/// <summary>
	/// 加载XML文件.
	/// </summary>
	/// <returns>The xml document.</returns>
	public static XmlElement LoadXmlDoc(){
		XmlDocument xmlDoc = new XmlDocument ();
		// A null resolver keeps the loader from fetching external DTDs or entities that the XML
		// refers to.
		xmlDoc.XmlResolver = null;
		string filePath = Application.persistentDataPath + "//Properties.xml";
		// Once the copy under persistentDataPath exists, it wins. Only on the first run is the
		// bundled TextAsset parsed and written there, so later changes to the bundled resource are
		// not picked up while the saved copy remains.
		if (!IOUntility.isFileExists (filePath)) {
			xmlDoc.LoadXml(Resources.Load<TextAsset>("Properties").text);
			IOUntility.CreateFile (filePath, xmlDoc.InnerXml);
		} else {
			xmlDoc.Load (filePath);		
		}
		
		XmlElement xmlEle = xmlDoc.DocumentElement;
		return xmlEle;
	}
	
	public static List<Prop> LoadGlobalProps(){
		XmlElement xmlEle = LoadXmlDoc ();
		// Each Prop element becomes one Prop, in document order; the type attribute is a number
		// cast straight to Prop.PropTypes.
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/Props/Prop");
		List<Prop> list = new List<Prop>();
		
		foreach (XmlElement item in xmlNodes) {
			Prop tempProp = new Prop();
			tempProp.ID = item.GetAttribute("id");
			tempProp.PropType = (Prop.PropTypes)int.Parse(item.GetAttribute("type"));
			tempProp.Name = item.GetAttribute("name");
			tempProp.PropNums = int.Parse(item.GetAttribute("num"));
			// float.Parse follows the current culture's decimal separator.
			tempProp.Price = float.Parse(item.GetAttribute("price"));
			tempProp.Money = int.Parse(item.GetAttribute("money"));
			
			list.Add(tempProp);
		}		
		return list;		
	}
	
	/// <summary>
	/// Returns the first Prop whose id attribute equals id as a string; if none matches, the result
	/// is a new Prop with default fields rather than null.
	/// </summary>
	public static Prop LoadOneGlobalProps(string id){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/Props/Prop");
		Prop p =new Prop();
		foreach (XmlElement item in xmlNodes) {
			if(id==item.GetAttribute("id")){
				p =new Prop(){
					ID = item.GetAttribute("id"),
					PropType=(Prop.PropTypes)int.Parse(item.GetAttribute("type")),
					Name = item.GetAttribute("name"),
					PropNums = int.Parse(item.GetAttribute("num")),
					Price = float.Parse(item.GetAttribute("price")),
					Money = int.Parse(item.GetAttribute("money"))
					
				};
				break;
			}
		}
		return p;
	}
	
	/// <summary>
	/// Reads the Money entries into Prop objects; PropType stays at its default, and ExtraNums is
	/// filled from the extranum attribute.
	/// </summary>
	public static List<Prop> LoadGlobalPays(){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/Moneys/Money");
		
		List<Prop> list = new List<Prop>();
		
		foreach (XmlElement item in xmlNodes) {
			Prop tempProp = new Prop();
			tempProp.ID = item.GetAttribute("id");
			tempProp.Name = item.GetAttribute("name");
			tempProp.PropNums = int.Parse(item.GetAttribute("num"));
			tempProp.ExtraNums = int.Parse (item.GetAttribute ("extranum"));
			tempProp.Price = float.Parse(item.GetAttribute("price"));
			tempProp.Money = int.Parse(item.GetAttribute("money"));
			
			list.Add(tempProp);
		}
		return list;
	}
	
	public static List<Prop> LoadGlobalBaseProps(){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/BaseProps/Prop");
		List<Prop> list = new List<Prop>();
		
		foreach (XmlElement item in xmlNodes) {
			Prop tempProp = new Prop();
			tempProp.ID = item.GetAttribute("id");
			tempProp.PropType = (Prop.PropTypes)int.Parse(item.GetAttribute("type"));
			tempProp.Name = item.GetAttribute("name");
			tempProp.PropNums = int.Parse(item.GetAttribute("num"));
			tempProp.Price = float.Parse(item.GetAttribute("price"));
			tempProp.Money = int.Parse(item.GetAttribute("money"));
			tempProp.RMBPrice=float.Parse(item.GetAttribute("rmbprice"));
			tempProp.Describe = item.GetAttribute("describe");
			// addpower is optional here; without it, AddPower keeps the Prop's default.
			if(item.Attributes["addpower"]!=null){
				tempProp.AddPower=int.Parse(item.GetAttribute("addpower"));
			}
			list.Add(tempProp);
		}		
		return list;
	}
	
	/// <summary>
	/// 添加美食交关功能
	/// </summary>
	/// <returns>The add power props.</returns>
	public static List<Prop> LoadAddPowerProps(){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/BaseProps/Prop");
		List<Prop> list = new List<Prop>();
		
		foreach (XmlElement item in xmlNodes) {		
			// Only base props carrying addpower are returned, and for those the attribute is
			// parsed unconditionally.
			if(item.Attributes["addpower"]!=null){
				Prop tempProp = new Prop();
				tempProp.ID = item.GetAttribute("id");
				tempProp.PropType = (Prop.PropTypes)int.Parse(item.GetAttribute("type"));
				tempProp.Name = item.GetAttribute("name");
				tempProp.PropNums = int.Parse(item.GetAttribute("num"));
				tempProp.Price = float.Parse(item.GetAttribute("price"));
				tempProp.Money = int.Parse(item.GetAttribute("money"));
				tempProp.RMBPrice=float.Parse(item.GetAttribute("rmbprice"));
				tempProp.Describe = item.GetAttribute("describe");
				tempProp.AddPower=int.Parse(item.GetAttribute("addpower"));
				list.Add(tempProp);
			}
		}		
		return list;
	}

	/// <summary>
	/// There is no break, so when several base props share the type, the fields end up from the
	/// last one; with no match, an unfilled Prop comes back.
	/// </summary>
	public static Prop LoadGlobalOneBaseProps(Prop.PropTypes propType){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/Store/BaseProps/Prop");
		Prop tempProp = new Prop();
		
		foreach (XmlElement item in xmlNodes) {
			if((int)propType==int.Parse(item.GetAttribute("type"))){
				tempProp.ID = item.GetAttribute("id");
				tempProp.PropType = (Prop.PropTypes)int.Parse(item.GetAttribute("type"));
				tempProp.Name = item.GetAttribute("name");
				tempProp.PropNums = int.Parse(item.GetAttribute("num"));
				tempProp.Price = float.Parse(item.GetAttribute("price"));
				tempProp.Money = int.Parse(item.GetAttribute("money"));
				tempProp.RMBPrice=float.Parse(item.GetAttribute("rmbprice"));
				tempProp.Describe = item.GetAttribute("describe");
				if(item.Attributes["addpower"]!=null){
					tempProp.AddPower=int.Parse(item.GetAttribute("addpower"));
				}
			}	
		}		
		return tempProp;		
	}

	public static List<Level> LoadGlobalLevels(){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/levels/level");
		List<Level> list = new List<Level>();
		
		foreach (XmlElement item in xmlNodes) {
			Level tempLevel = new Level();
			tempLevel.ID = item.GetAttribute("id");
			tempLevel.Name = item.GetAttribute("name");
			
			// needProps is required: a comma list such as "1,3" yields two PropTypes, 1 and 3,
			// while an empty attribute makes int.Parse throw.
			var type = item.GetAttribute("needProps").Split(',');
			for (int i = 0; i < type.Length; i++) {
				Prop.PropTypes temptype = (Prop.PropTypes)int.Parse(type[i]);
				tempLevel.needProps.Add(temptype);
			}

			// giftProps is optional and kept as plain ints, not cast to PropTypes.
			if (item.Attributes ["giftProps"] != null) {
								var gifttype = item.GetAttribute ("giftProps").Split (',');
								for (int i = 0; i < gifttype.Length; i++) {
										tempLevel.giftProps.Add (int.Parse (gifttype [i]));
								}
						}
			
			list.Add(tempLevel);
		}
		return list;		
	}
	
	/// <summary>
	/// Parses every level id as int while scanning and keeps scanning after a match, so a
	/// duplicated id appends its needProps and giftProps onto the same Level; with no match, an
	/// empty Level is returned.
	/// </summary>
	public static Level LoadGlobalLevel(int levelID){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/levels/level");
		Level l = new Level();
		
		foreach (XmlElement item in xmlNodes) {
			if(int.Parse(item.GetAttribute("id"))==levelID){
				l.ID = item.GetAttribute("id");
				l.Name = item.GetAttribute("name");
				
				var type = item.GetAttribute("needProps").Split(',');
				for (int i = 0; i < type.Length; i++) {
					Prop.PropTypes temptype = (Prop.PropTypes)int.Parse(type[i]);
					l.needProps.Add(temptype);
				}

				if (item.Attributes ["giftProps"] != null) {
					var gifttype = item.GetAttribute ("giftProps").Split (',');
					for (int i = 0; i < gifttype.Length; i++) {
							l.giftProps.Add (int.Parse (gifttype [i]));
					}
				}
			}
		}		
		return l;
	}
	
	public static List<Aim> LoadAimInfo(int level){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/levels/level");
		List<Aim> listAim = new List<Aim>();
		foreach (XmlElement item in xmlNodes) {
			if(level==int.Parse(item.GetAttribute("id"))){				
				// aimType, aimNums and starScore are comma lists read by index, so aimNums needs
				// at least as many entries as aimType.
				string[] aimType=item.GetAttribute("aimType").Split(',');
				string[] aimNums=item.GetAttribute("aimNums").Split(',');
				string[] starScores = item.GetAttribute("starScore").Split(',');
				for(int i=0;i<aimType.Length;++i){
					// Enum.Parse accepts a fruit name or its number; every aim gets the first
					// starScore value as its aimScore.
					Aim a = new Aim(){
						aimType=(Ball.FRUIT_TYPE)System.Enum.Parse(typeof(Ball.FRUIT_TYPE), aimType[i]),
						aimNums=int.Parse(aimNums[i]),
						aimScore=int.Parse(starScores[0])
					};
					listAim.Add(a);
				}
				break;
			}
		}
		return listAim;
	}
	
	/// <summary>
	/// Loads the star scores.
	/// </summary>
	/// <returns>The star scores.</returns>
	public static int[] LoadStarScores(int level){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/levels/level");
		// Always three slots: a level with fewer starScore entries leaves the rest at 0, and an
		// unknown level returns all zeros.
		int[] starScores=new int[3];
		foreach (XmlElement item in xmlNodes) {
			if(level==int.Parse(item.GetAttribute("id"))){
				string[] scores=item.GetAttribute("starScore").Split(',');
				Debug.Log(scores.ToString());
				for(int i=0;i<scores.Length;++i){
					starScores[i]=int.Parse(scores[i]);
				}
				break;
			}
		}
		return starScores;
	}
	
	public static int LoadSteps(int level){
		XmlElement xmlEle = LoadXmlDoc ();
		XmlNodeList xmlNodes = xmlEle.SelectNodes ("/root/levels/level");
		int steps = 0;
		foreach (XmlElement item in xmlNodes) {
			if(level==int.Parse(item.GetAttribute("id"))){
				// No break here: a duplicated id takes the last steps value, and an unknown level
				// gives 0.
				steps = int.Parse(item.GetAttribute("steps"));
			}
		}
		return steps;
	}
}
