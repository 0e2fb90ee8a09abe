/*
 * Requests the agency notice data each time the panel is enabled. SetupStarAgencyNoticeList, also
 * reached through StarAgencyManager.SetupNoticeList, shows the player's agency leader portrait and
 * builds the notice list.
 */
using UnityEngine;

public class StarAgencyNotice : MonoBehaviour
{
    public Notice_SetupNoticeList m_NoticeList;
    public UISprite leaderPortrait;

    void OnEnable()
    {
        SWDApplication.instance.tempDataSystem.selectedCompany = 9;
        JsonSlot_Notice.GetNoticeInfo(9);
    }

    public void SetupStarAgencyNoticeList()
    {
        // The notice list is built even when the player has no agency. Only the portrait depends
        // on this lookup, and it changes only when an atlas is found.
        S_StarAgency_Tmp StarAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgency);
        if (StarAgencyTmp != null)
        {
            S_NpcData_Tmp npcDataTmp = GameDataDB.NpcDataDB.GetData(StarAgencyTmp.NpcDataGUID);
            UIAtlas atlas = npcDataTmp.GetPortraitAtlas();
            if (atlas != null)
            {
                leaderPortrait.atlas = atlas;
                leaderPortrait.spriteName = npcDataTmp.GetNpcSpriteName();           
            }
        }
        m_NoticeList.SetupNoticeItemList();
    }
}
