/*
 * Shows the investment options and remembers which one the player chose. The choice is saved as a
 * preference whose key is "invested" plus the role ID; Awake builds that key and resets it to 0
 * when the role's invest count is 0. OnEnable reads it back and tells every item whether an
 * investment exists and which ID it was.
 */
using UnityEngine;

public class StarAgencyInvest : MonoBehaviour
{
    public StarAgencyInvestItemInfo[] agencyItems;
    public UILabel investDescription;
    string Def_Invest_Save_Head = "invested";
    void Awake()
    {
        // Appending the role ID keeps each role's saved choice apart on the same device.
        Def_Invest_Save_Head = Def_Invest_Save_Head + SWDApplication.instance.gsScript.GetRID();
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyInvestCount == 0)
        {
            SWDApplication.instance.gsScript.SaveUserPrefInt(Def_Invest_Save_Head, 0);
        }
    }

    void Start()
    {
        string description = SentenceManager.GetSystemSentence(25012);
        
        System.Collections.Generic.SortedDictionary<string, S_StarAgencyInvest_Tmp> temp = GameDataDB.StarAgencyInvestDB.GetDataDictionary();
        
        foreach (System.Collections.Generic.KeyValuePair<string, S_StarAgencyInvest_Tmp> node in temp)
        {
            // Each investment record's note adds one line under the sentence, in the sorted
            // dictionary's key order.
            description = description + "\n" + node.Value.Note;
        }

        investDescription.text = description;
    }
    
    void OnEnable()
    {
        int savedInvestValue = SWDApplication.instance.gsScript.LoadUserPrefInt(Def_Invest_Save_Head);
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyInvestCount == 0)
        {
            RefreshAgencyItemInfo(false, 0);
        }
        else
        {
            RefreshAgencyItemInfo(true, savedInvestValue);
        }
    }

    public void RefreshAgencyItemInfo(bool invested = false, int investID = 0)
    {
        for (int i = 0; i < agencyItems.Length; i++)
        {
            agencyItems[i].CheckInvestedStatus(invested, investID);
        }
        // The ID is saved on every call, so a call with no arguments also resets the saved choice
        // to 0.
        SWDApplication.instance.gsScript.SaveUserPrefInt(Def_Invest_Save_Head, investID);
    }
}
