/*
 * Keeps the last award result and shows it in two ways. SetAward stores the GUID and award arrays
 * and the award type. AddAwardNewsPaper builds a news object from them once per received result,
 * because it clears the static receive flag after use. AddAwardCupPage creates at most one cup
 * page, and RemoveAwardCupPage destroys it, restores the main buttons and, away from home, shows
 * the avatar again.
 */
using UnityEngine;

public class AwardsSystem
{
    private int[] AwardDBFGUID;
    private int[] GetAward;

    public GameObject m_awardCupPage;
    private ENUM_TriggerAwardsType awardType;
    public bool isHome = true;

    public AwardsSystem() { }

    /// <summary>
    /// The arrays are kept by reference and passed as-is to the competition manager later.
    /// </summary>
    public void SetAward(int[] DBFIDs, int[] AwardGet, ENUM_TriggerAwardsType type)
    {
        AwardDBFGUID = DBFIDs;
        GetAward = AwardGet;
        awardType = type;
        SWDApplication.UniWarningDebug(awardType);
    }

    public void AddAwardNewsPaper(GameObject[] behaviourObjects)
    {
		// Returns unless an award result has been received. The flag is cleared only at the end,
		// so an early return on a missing prefab leaves it set.
		if(!JsonSlot_Event.IsReceiveAwardsResult)
			return;
		
        GameObject prefabNews = ResourceManager.Instance.GetGameObjectPrefab("CompetitionNews");
        if (prefabNews == null)
        {
            return;
        }

        GameObject objNews = GameObject.Instantiate(prefabNews) as GameObject;

        CompetitionManager competitionManager = objNews.GetComponent<CompetitionManager>();
        if (competitionManager != null)
        {
            // The award type's int value rotates the panel; only Finalist and Awards also get
            // their data filled in.
            competitionManager.RotateNewsPanel((int)awardType);
            if (awardType == ENUM_TriggerAwardsType.ENUM_TriggerAwardsType_Finalist)
            {
                competitionManager.SetupCompition_Finalist(AwardDBFGUID, GetAward);
            }
            else if(awardType == ENUM_TriggerAwardsType.ENUM_TriggerAwardsType_Awards)
            {
                competitionManager.SetupCompition_Award(AwardDBFGUID,GetAward);
            }

            competitionManager.SetShouldHideObjects(behaviourObjects);
        }
		JsonSlot_Event.IsReceiveAwardsResult = false;
        SWDApplication.UniWarningDebug("Add News paper success");
    }

    /// <summary>
    /// Records isHome even when the page already exists, since RemoveAwardCupPage later reads it.
    /// </summary>
    public void AddAwardCupPage(bool isHome)
    {
        this.isHome = isHome;
        if (m_awardCupPage != null)
        {
            return;
        }
        GameObject prefabNews = ResourceManager.Instance.GetGameObjectPrefab("AwardCups");
        if (prefabNews == null)
        {
            return;
        }

        m_awardCupPage = GameObject.Instantiate(prefabNews) as GameObject;
        m_awardCupPage.name = "AwardCups";
        SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
        SWDApplication.UniWarningDebug("Add Award Cup Page success");
    }

    public void RemoveAwardCupPage()
    {
        if (m_awardCupPage != null)
        {
            GameObject.DestroyObject(m_awardCupPage);
            if (UI_MainButtonControl.instance != null)
            {
                UI_MainButtonControl.instance.Switch_1(true);
            }
            if (!isHome)
            {
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
            }
        }
    }

    /// <summary>
    /// 設置目前物體以及子物體layer層級
    /// </summary>
    public static void SetLayerRecursively(GameObject go, int layerNumber)
    {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layerNumber;
        }
    }
}
