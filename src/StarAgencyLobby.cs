/*
 * Shows the leader portrait of the player's own agency each time the lobby is enabled.
 */
using UnityEngine;

public class StarAgencyLobby : MonoBehaviour {

    public UISprite leaderPortrait;

    void OnEnable()
    {
        S_StarAgency_Tmp StarAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());
        if (StarAgencyTmp == null)
        {
            // With no agency data or no leader NPC data it returns early and leaves the portrait
            // as it was.
            return;
        }
        S_NpcData_Tmp npcDataTmp = GameDataDB.NpcDataDB.GetData(StarAgencyTmp.NpcDataGUID);
        if (npcDataTmp == null)
        {
            return;
        }
        leaderPortrait.atlas = npcDataTmp.GetPortraitAtlas();
        leaderPortrait.spriteName = npcDataTmp.GetNpcSpriteName();
    }

    void Update()
    {
        
    }
}
