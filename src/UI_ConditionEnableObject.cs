/*
 * On each enable, and only for the HaveNotice condition, chooses which switch to trigger from the
 * player's quest and notice data. The first type-0 quest found decides whether zone one is in
 * progress. If zone one is not in progress, the first state-0 wage-earner quest triggers the work
 * or training button and ends the method. If zone one is in progress, or no such quest matched,
 * the switches on the first object of group one fire when there are notices, and those on the
 * first object of group two fire when there are none.
 */
using UnityEngine;

public class UI_ConditionEnableObject : MonoBehaviour {
    public enum ConditionType {
        None = 0,
        HaveNotice = 1,
    }
    
    /// <summary>
    /// Only HaveNotice has behaviour. None, or any other value, leaves every object untouched.
    /// </summary>
    public ConditionType conditionType;
    public GameObject[] objectGroupOne;
    public GameObject[] objectGroupTwo;

    [SerializeField]
    private SwitchGameobjectEnable m_WorkButton;
    [SerializeField]
    private SwitchGameobjectEnable m_TrainingButton;

    void OnEnable()
    {
        EnableConditionObject();
    }

    void EnableConditionObject()
    {
        switch (conditionType)
        {
            case ConditionType.HaveNotice:
                //有任務要進行
                var allQuestData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
                // Stays false when no quest has a type-0 template, and that lets the wage-earner
                // search run.
                bool isZoneOneGoing = false;
                //確認是否在zone 1
                foreach (var oneQuestData in allQuestData.Values)
                {
                    S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData(oneQuestData.iDBFID);

                    if (null == questTmp)
                    {
                        continue;
                    }

                    if ((int)questTmp.Type != 0)
                    {
                        continue;
                    }

                    // Only the first type-0 quest enumerated decides: GUID 103 gives true and
                    // skips the wage-earner search, while GUID 104 gives false.
                    isZoneOneGoing = questTmp.GUID < 104;

                    break;
                }

                if (false == isZoneOneGoing && null != allQuestData)
                {
                    foreach (var oneQuestData in allQuestData.Values)
                    {
                        if (null == oneQuestData)
                        {
                            continue;
                        }

                        // Only quests whose state value is 0 are considered.
                        if ((int)oneQuestData.emState != 0)
                        {
                            continue;
                        }

                        S_Quest_Tmp pTmp = GameDataDB.QuestDB.GetData(oneQuestData.iDBFID);

                        if (null == pTmp)
                        {
                            continue;
                        }

                        if ((int)pTmp.Type != 0)
                        {
                            continue;
                        }

                        if (pTmp.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_WageEarners)
                        {
                            continue;
                        }

                        S_WageEarners_Tmp wTmp = GameDataDB.WageEarnersDB.GetData(pTmp.WageEarnersGUID_Begin);
                        if (null == wTmp)
                        {
                            continue;
                        }

                        // A wage-earner type other than Wage or Train triggers nothing, but it
                        // still ends the method at the return below.
                        switch (wTmp.Type)
                        {
                            case ENUM_WageEarnersType.ENUM_WageEarnersType_Wage:
                                if (null != m_WorkButton)
                                {
                                    m_WorkButton.ActiveOnClick();
                                }

                                break;
                            case ENUM_WageEarnersType.ENUM_WageEarnersType_Train:
                                if (null != m_TrainingButton)
                                {
                                    m_TrainingButton.ActiveOnClick();
                                }

                                break;
                        }

                        // Returning here skips the notice check, so a matching quest takes
                        // priority over the notice count.
                        return;
                    }
                }

                // Only element 0 of each group is read, so the chosen group must be non-empty.
                // Every SwitchGameobjectEnable on that object is triggered.
                if( 0 < SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count )
                {
                    var scSwitches = objectGroupOne[0].GetComponents<SwitchGameobjectEnable>();
                    foreach (var oSC_Switch in scSwitches)
                    {
                        oSC_Switch.ActiveOnClick();
                    }
                }
                else
                {
                    var scSwitches = objectGroupTwo[0].GetComponents<SwitchGameobjectEnable>();
                    foreach (var oSC_Switch in scSwitches)
                    {
                        oSC_Switch.ActiveOnClick();
                    }
                }
                break;

            default:
                break;
        }
    }
}
