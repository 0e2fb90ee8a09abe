/*
 * Builds the achievement list when the scene starts. It registers itself with the achieve system,
 * splits the player's achievements into accomplished, in-progress and received groups, and clones
 * the template row for each one in that order, so claimable rows come first. Type 0 is skipped
 * because that entry is the rank shown by the rate view. ActiveUpeateRateView arms a flag, and
 * Update then refreshes the rate view once the shared static reward-success flag is set, clearing
 * both flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achieve_Manager : MonoBehaviour
{
    public GameObject achieveItem;
    public Achieve_RateResult rateView;
    public Vector2 offset;
    private bool activeUpdateRateView = false;
    
    void Start()
    {
        SWDApplication.instance.achieveSystem.InitialManager(this);
        CreateAchieveList();
    }

    private void Update()
    {
        // Consumes the shared success flag only while armed, leaving it for an Achieve_ItemDetail
        // waiting on its own claim otherwise.
        if (activeUpdateRateView 
            && JsonSlot_Achievement.ReceiveRewardSuccess)
        {
            rateView.SetRateView();
            activeUpdateRateView = false;
            JsonSlot_Achievement.ReceiveRewardSuccess = false;
        }
    }

    public void ActiveUpeateRateView()
    {
        activeUpdateRateView = true;
        SWDApplication.UniWarningDebug("觸發更新積分獎勵內容");
    }
    
    private void CreateAchieveList()
    {
        Dictionary<ENUM_AchievementType, S_AchievementData> achieveData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAchievementData;
        
        List<S_AchievementData> accomplishDataGroup = new List<S_AchievementData>();
        List<S_AchievementData> unaccomplishDataGroup = new List<S_AchievementData>();
        List<S_AchievementData> receivedDataGroup = new List<S_AchievementData>();
        
        int itemOffset = 0;
        
        // Within each group, rows follow the dictionary's enumeration order, and states other than
        // these three get no row.
        foreach (KeyValuePair<ENUM_AchievementType, S_AchievementData> singleData in achieveData)
        {
            if (singleData.Value.emState == ENUM_AchievementState.ENUM_AchievementState_Accomplish)
            {
                accomplishDataGroup.Add(singleData.Value);
            }
            else if (singleData.Value.emState == ENUM_AchievementState.ENUM_AchievementState_InProgress)
            {
                unaccomplishDataGroup.Add(singleData.Value);
            }
            else if (singleData.Value.emState == ENUM_AchievementState.ENUM_AchievementState_Received)
            {
                receivedDataGroup.Add(singleData.Value);
            }
        }
        
        // show accomplish data
        for (int i = 0; i < accomplishDataGroup.Count; i++)
        {
            S_AchievementData singleData = accomplishDataGroup[i];
            
            if (achieveItem != null)
            {
                // if achieve data is rate view , skip
                if (singleData.emType == ENUM_AchievementType.ENUM_AchievementType_0)
                {
                    continue;
                }
                
                CreateListItem(singleData, itemOffset);
                // The offset counts only created rows, so a skipped type-0 entry leaves no gap;
                // with offset.y -100 the third row sits 200 below the template.
                itemOffset++;
            }
        }
        
        
        // show unaccomplish data
        for (int i = 0; i < unaccomplishDataGroup.Count; i++)
        {
            S_AchievementData singleData = unaccomplishDataGroup[i];
            
            if (achieveItem != null)
            {
                // if achieve data is rate view , skip
                if (singleData.emType == ENUM_AchievementType.ENUM_AchievementType_0)
                {
                    continue;
                }
                
                CreateListItem(singleData, itemOffset);
                itemOffset++;
            }
        }
        
        
        // show received data
        for (int i = 0; i < receivedDataGroup.Count; i++)
        {
            S_AchievementData singleData = receivedDataGroup[i];
            
            if (achieveItem != null)
            {
                // if achieve data is rate view , skip
                if (singleData.emType == ENUM_AchievementType.ENUM_AchievementType_0)
                {
                    continue;
                }
                
                CreateListItem(singleData, itemOffset);
                itemOffset++;
            }
        }
    }
    
    
    private void CreateListItem(S_AchievementData aData, int iOffset)
    {
        GameObject item = UnityEngine.GameObject.Instantiate(achieveItem) as GameObject;
        // Assigning transform.parent keeps world scale, so the clone's local scale is reset to 1
        // and its local position is set explicitly after parenting.
        item.transform.parent = achieveItem.transform.parent;
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = new Vector3(achieveItem.transform.localPosition.x,
                                                   achieveItem.transform.localPosition.y + iOffset * offset.y,
                                                   achieveItem.transform.localPosition.z);
        
        Achieve_ItemDetail detail = item.GetComponent<Achieve_ItemDetail>();
        if (detail != null)
        {
            detail.SetAchieveDetail(aData);
        }
        
        // The clone is activated only after its data is filled in.
        item.SetActive(true);
    }
}
