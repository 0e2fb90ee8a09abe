/*
 * Fills the agency panel each time it is enabled: it looks up the player's agency record, shows
 * its name and description, then the leader NPC's name and portrait, and last the view count held
 * by the agency system.
 */
using UnityEngine;

public class StarAgencyInfo : MonoBehaviour
{
    public UILabel agencyName;
    public UILabel agencyLeader;
    public UILabel agencyAbout;
    public UILabel agencyViews;
    public UISprite leaderPortrait;

    S_StarAgency_Tmp starAgencyTmp;
    
    void OnEnable()
    {
        starAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());
        // Without an agency record every label keeps its previous text.
        if (starAgencyTmp == null)
        {
            return;
        }

        agencyName.text = starAgencyTmp.Name;
        agencyAbout.text = starAgencyTmp.About;

        S_NpcData_Tmp iTmp = GameDataDB.NpcDataDB.GetData(starAgencyTmp.NpcDataGUID);
        // Without the NPC record the leader fields and the view count stay unchanged, though name
        // and description are already set.
        if (iTmp == null)
        {
            return;
        }
        agencyLeader.text = iTmp.ArtsName;
        leaderPortrait.atlas = iTmp.GetPortraitAtlas();
        leaderPortrait.spriteName = iTmp.GetNpcSpriteName();

        agencyViews.text =  SWDApplication.instance.starAgencySystem.m_StarAgencyInfo.iViews.ToString();
        
    }
}
