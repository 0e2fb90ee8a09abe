/*
 * Polls whether any held quest is accomplished, or any daily quest is finished and not yet dirty,
 * and shows the thumb-up tip while either holds. The tip is hidden while the user guide's main
 * buttons are active. OpenQuestUI opens questUI through the quest system only while the tip is
 * showing and function switch 19 is not 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_CompleteDetect : MonoBehaviour
{
    public UISprite questCompleteTip;         //The Thumb Up Sign
    public GameObject questUI;                //The QuestUI which should be open
    public GameObject shouldHideObj;          //Hide Those Object when quest open
    bool showTip = false;
    
    void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Runs the dictionary scans only on every fifth frame, which is 12 checks per second at 60
        // fps.
        if (Time.frameCount % 5 == 0)
            DetectQuestStatus();
	}

    void DetectQuestStatus()
    {
        bool value = false;

        // While the guide's main buttons are up, the sprite is disabled and showTip cleared, but
        // the sprite's GameObject is left as it is.
        if (SWDApplication.instance.userGuideSystem.m_mainButtons != null && SWDApplication.instance.userGuideSystem.m_mainButtons.gameObject.activeSelf)
        {
            questCompleteTip.enabled = false;
            showTip = false;
            return;
        }
        
        foreach (KeyValuePair<int, S_QuestData> p in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
        {
            if (p.Value.emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
            {
                value = true;
            }
        }

        var dic = GameDataDB.QuestDailyDB.GetDataDictionary();
        foreach (KeyValuePair<string, S_QuestDaily_Tmp> p in dic)
        {
            if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckFinish(p.Value.GUID) && !SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckDirty(p.Value.GUID) )
            {
                value = true;
            }
        }

        // The sprite and its object change only when the result differs from the last check.
        if (showTip != value)
        {
            showTip = value;
            questCompleteTip.enabled = showTip;
            questCompleteTip.gameObject.SetActive(showTip);
        }
    }
    

    public void OpenQuestUI()
    {
        if (showTip == true)
        {
            // A switch value of 0 turns this shortcut off even while the tip is visible.
            if( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_19) == 0 )
            {
                return;
            }
            SWDApplication.instance.questSystem.AddQuestUI(questUI, shouldHideObj);
        }
    }
}
