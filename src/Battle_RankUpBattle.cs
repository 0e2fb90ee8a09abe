/*
 * Shows the NPC opponent for a qualifying battle and starts that battle on request. It uses the
 * same countdown check as challenge battles.
 */
using UnityEngine;

public class Battle_RankUpBattle : MonoBehaviour {

    #region UI References

    public UISprite npcPortrait;
    public UILabel npcName;
    public UILabel areaName;
    public UILabel npcCP;
    #endregion

    #region Private properties

    private int npcID;
    #endregion

    #region Public functions

    /// <summary>
    /// npcID is stored even when the NPC lookup fails; in that case the labels and portrait stay
    /// unchanged.
    /// </summary>
    public void SetNPCStaus(int iNpcID, string sArea, int iNpcCP)
    {
        npcID = iNpcID;

        S_NpcData_Tmp NpsData_Tmp = GameDataDB.NpcDataDB.GetData(iNpcID);
        if (NpsData_Tmp != null)
        {
            npcName.text = NpsData_Tmp.ArtsName;
            areaName.text = sArea;
            npcCP.text = SentenceManager.GetSystemSentence(16002) + iNpcCP.ToString();

            npcPortrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + iNpcID.ToString());
            npcPortrait.spriteName = "Npc_Normal_" + iNpcID.ToString();

        }

    }

    public void ExcuteRankUpBattle()
    {
        if (SWDApplication.instance.battleSystem.GetCountdown() > 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(16012));
            return;
        }

        // Sends the stored NPC ID as a qualifying target.
        JsonSlot_Battle.BattleSelectTarget(ENUM_BattleType.ENUM_BattleType_Qualifying, npcID);
    }
    #endregion
}
