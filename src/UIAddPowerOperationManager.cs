/*
 * Fills the add-energy popup: it reads both lists from the data manager, shows energy as
 * "current/limit" and hands the lists to the panel that builds the rows. Continue and Close both
 * just hide the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AddPower
/// </summary>
public class UIAddPowerOperationManager : MonoBehaviour {
    public UIAddPowerDataManager dataManager;
    public UIAddPowersPan uiAddPowersPan;
    List<Prop> data;
    List<Prop> PersonData;
    public Text Txt_Power;
    public void SetData()
    {
        data = dataManager.GetData();
        PersonData = dataManager.GetPersonData();
        // Shows energy like "12/30" when heartnum is 12 and the limit is 30.
        Txt_Power.text = Physicalpower.heartnum +"/"+Tags.PHYSICALPOWER_LIMIT;
        uiAddPowersPan.SetData(data, PersonData);
    }
    public void Onclick_Continue()
    {
        UIAddPower.Instance.Hide();
    }
    public void Onclick_Close()
    {
        UIAddPower.Instance.Hide();
    }
}
