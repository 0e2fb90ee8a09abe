/*
 * Fills a row of award-cup slots for one award group from a list of award type GUIDs. The first
 * GUID selects the group title. Each slot then shows the type's name, an earned icon and a base
 * sprite chosen by award level. It falls back to the unearned icon when there is no positive count
 * for that award. The two overloads differ only in where counts are read: the player's role data,
 * or a dictionary passed in by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using JsonSlot_Package;

public class CompetitionAwardCupIcon : MonoBehaviour {
    public UILabel awardTitle;
    public UISprite[] awardCupIcon;
    public UISprite[] awardCupBase;
    public UILabel[] awardCupName;
    public UILabel[] awardCupCount;
    
	// Use this for initialization
	void Start ()
    {
    
    }

    /// <summary>
    /// Holds the list from the last SetAwardCupGUID call. Index i addresses slot i in all four UI
    /// arrays, so those arrays must be at least as long as the GUID list.
    /// </summary>
    int[] awardCupGuid;

    public void SetAwardCupGUID(int[] sDBFIDs)
    {
        awardCupGuid = sDBFIDs;

        // A zero first GUID means an empty row, and nothing is changed, including the title and
        // slots.
        if (awardCupGuid[0] == 0)
        {
            return;
        }
        // The first GUID is expected to exist in the type table, and its group in the group table,
        // since both results are read directly for the title.
        S_ArtsAwardsType_Tmp temptypeData = GameDataDB.ArtsAwardsTypeDB.GetData(awardCupGuid[0]);
        S_ArtsAwardsGroup_Tmp groupdata = GameDataDB.ArtsAwardsGroupDB.GetData(temptypeData.AwardsGroup);
        awardTitle.text = groupdata.AwardsGroupName;

        for (int i = 0; i < awardCupGuid.Length; i++)
        {
            // A zero GUID hides the slot's icon and name label; the base and count are left as
            // they were.
            if (awardCupGuid[i] == 0)
            {
                awardCupName[i].enabled = false;
                awardCupIcon[i].gameObject.SetActive(false);
            }
            else {
                

                // A GUID missing from the type table leaves its slot untouched.
                temptypeData = GameDataDB.ArtsAwardsTypeDB.GetData(awardCupGuid[i]);
                if (temptypeData != null)
                {
                    awardCupName[i].text = temptypeData.AwardsName;
                    // Sprite names are built from the GUID and level. Example: GUID 12 gives
                    // "Icon_Awards_True_12" and "Icon_Awards_False_12", and level 2 gives
                    // "Icon_Awards_Base_2".
                    awardCupIcon[i].spriteName = "Icon_Awards_True_" + awardCupGuid[i];

                    awardCupBase[i].spriteName = "Icon_Awards_Base_" + (int)(temptypeData.AwardsLevel);
                    string FalseIcon = "Icon_Awards_False_" + awardCupGuid[i];
                    // Count rules: a missing entry, or a count of 0 or less, shows the unearned
                    // icon. A count of 1 keeps the earned icon with no count label. A count above
                    // 1 also shows the count label, e.g. 3 gives "x3".
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData.ContainsKey(awardCupGuid[i]))
                    {
                        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData[awardCupGuid[i]].iCount > 0)
                        {
                            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData[awardCupGuid[i]].iCount > 1)
                            {
                                awardCupCount[i].gameObject.SetActive(true);
                                awardCupCount[i].text = "x" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData[awardCupGuid[i]].iCount;
                            }
                        }
                        else
                        {
                            awardCupIcon[i].spriteName = FalseIcon;
                        }
                    }
                    else
                    {
                        awardCupIcon[i].spriteName = FalseIcon;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same rules as the overload above, but counts come from the caller's dictionary instead of
    /// the player's role data, so that dictionary must not be null.
    /// </summary>
    public void SetAwardCupGUID(int[] sDBFIDs,Dictionary<int, S_AwardsData> sTargetAwardsData)
    {
        awardCupGuid = sDBFIDs;

        if (awardCupGuid[0] == 0)
        {
            return;
        }
        S_ArtsAwardsType_Tmp temptypeData = GameDataDB.ArtsAwardsTypeDB.GetData(awardCupGuid[0]);
        S_ArtsAwardsGroup_Tmp groupdata = GameDataDB.ArtsAwardsGroupDB.GetData(temptypeData.AwardsGroup);
        awardTitle.text = groupdata.AwardsGroupName;

        for (int i = 0; i < awardCupGuid.Length; i++)
        {
            if (awardCupGuid[i] == 0)
            {
                awardCupName[i].enabled = false;
                awardCupIcon[i].gameObject.SetActive(false);
            }
            else {
                temptypeData = GameDataDB.ArtsAwardsTypeDB.GetData(awardCupGuid[i]);
                if(temptypeData != null)
                {
                    awardCupName[i].text = temptypeData.AwardsName;
                    awardCupIcon[i].spriteName = "Icon_Awards_True_" + awardCupGuid[i];

                    awardCupBase[i].spriteName = "Icon_Awards_Base_" + (int)(temptypeData.AwardsLevel);
                    string FalseIcon = "Icon_Awards_False_" + awardCupGuid[i];
                    if (sTargetAwardsData.ContainsKey(awardCupGuid[i]))
                    {
                        if (sTargetAwardsData[awardCupGuid[i]].iCount > 0)
                        {
                            if (sTargetAwardsData[awardCupGuid[i]].iCount > 1)
                            {
                                awardCupCount[i].gameObject.SetActive(true);
                                awardCupCount[i].text = "x" + sTargetAwardsData[awardCupGuid[i]].iCount;
                            }
                        }
                        else
                        {
                            awardCupIcon[i].spriteName = FalseIcon;
                        }
                    }
                    else
                    {
                        awardCupIcon[i].spriteName = FalseIcon;
                    }
                }
            }
        }
    }
}
