/*
 * Represents one row of the agency list. It fills its own agency name, leader name and head icon
 * from the agency and NPC tables. On click it copies the agency's name, note and leader portrait
 * into the shared detail widgets, then reports the agency ID to its owning StarAgencyList.
 */
using UnityEngine;

public class StarAgencyListItemInfo : MonoBehaviour {

    public UILabel selectAgencyName;
    public UILabel agencySlogan;
    public UISprite leaderPortrait;
    public UISprite leaderHead;
    public UILabel agencyName;
    public UILabel leaderName;
    private StarAgencyList m_AgencyList;

    S_StarAgency_Tmp StarAgencyTmp;
    S_NpcData_Tmp npcDataTmp;

    public void SetItemInfo(int companyID, StarAgencyList list)
    {
        m_AgencyList = list;
        // When no agency data is found, nothing is filled and npcDataTmp stays unset, so a later
        // click does nothing.
        StarAgencyTmp = GameDataDB.StarAgencyDB.GetData(companyID);
        if (StarAgencyTmp != null)
        {
            agencyName.text = StarAgencyTmp.Name;
            npcDataTmp = GameDataDB.NpcDataDB.GetData(StarAgencyTmp.NpcDataGUID);
            if (npcDataTmp != null)
            {
                leaderName.text = npcDataTmp.ArtsName;
                leaderHead.atlas = npcDataTmp.GetPortraitAtlas();
                // The row's head icon uses the NPC sprite name with a _Head suffix, while OnClick
                // uses the plain name for the large portrait.
                leaderHead.spriteName = npcDataTmp.GetNpcSpriteName() + "_Head";
            }
        }
    }

    void OnClick()
    {
        if (StarAgencyTmp != null)
        {
            selectAgencyName.text = StarAgencyTmp.Name;
            agencySlogan.gameObject.SetActive(true);
            agencySlogan.text = StarAgencyTmp.Note;
            if (npcDataTmp != null)
            {
                leaderPortrait.atlas = npcDataTmp.GetPortraitAtlas();
                leaderPortrait.spriteName = npcDataTmp.GetNpcSpriteName();               
            }
            m_AgencyList.SetSelectCompanyID(StarAgencyTmp.GetGUID());
        }
    }
}
