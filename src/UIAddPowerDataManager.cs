/*
 * Holds the two prop lists for the add-energy popup: the purchasable energy props and the player's
 * owned props. It stores the caller's list references, so changes made through the getters change
 * the same lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 增加能量数据
/// </summary>
public class UIAddPowerDataManager : MonoBehaviour {
    List<Prop> data = new List<Prop>();
    List<Prop> PersonData = new List<Prop>();

    public void SetData(List<Prop> Propertites, List<Prop> PersonData)
    {
        data = Propertites;
        this.PersonData = PersonData;
    }

    public List<Prop> GetData()
    {
        return data;
    }

    public List<Prop> GetPersonData()
    {
        return PersonData;
    }
}
