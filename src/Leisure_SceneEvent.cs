/// <summary>
/// Decides which kind of leisure event a scene holds. Each subclass sets eventType in its
/// constructor. CheckHoldEvent returns that type when its own system reports an event in the given
/// scene, and ENUM_LeisureEventType_Null otherwise. The fans event subclass asks the fans event
/// system, and the love date subclass compares the scene with the date's single scene ID. The quest
/// subclass looks for an in-progress quest whose template targets the scene and whose conditions
/// are met.
/// </summary>
public abstract class Leisure_SceneEvent
{
    public abstract ENUM_LeisureEventType CheckHoldEvent(int sceneGUID);
    public ENUM_LeisureEventType eventType { get; protected set; }
    /// <summary>
    /// Subclasses here do not override this, so they return an empty sprite name.
    /// </summary>
    public virtual string GetEventTipSpriteName()
    {
        return string.Empty;
    }
    protected Leisure_SceneEvent()
    {
    }
}
public class Leisure_SceneEvent_FansEvent : Leisure_SceneEvent
{
    public override ENUM_LeisureEventType CheckHoldEvent(int sceneGUID)
    {
        // Returns FansEvent, set in the constructor, when the fans event system reports an event
        // for this scene.
        if (SWDApplication.instance.fansEventSystem.HasFansEvent(sceneGUID))
        {
            return eventType;
        }
        return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
    }
    public Leisure_SceneEvent_FansEvent()
    {
        eventType = ENUM_LeisureEventType.ENUM_LeisureEventType_FansEvent;
    }
}
public class Leisure_SceneEvent_LoveDate : Leisure_SceneEvent
{
    public override ENUM_LeisureEventType CheckHoldEvent(int sceneGUID)
    {
        // Only one love date scene is tracked at a time, so exactly one scene ID can match.
        int holdSceneID = SWDApplication.instance.loveDateSystem.GetLoveDataSceneID();
        if (holdSceneID == sceneGUID)
        {
            return eventType;
        }
        return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
    }
    public Leisure_SceneEvent_LoveDate()
    {
        eventType = ENUM_LeisureEventType.ENUM_LeisureEventType_LoveDate;
    }
}
/// <summary>
/// 任務事件.
/// </summary>
public class Leisure_SceneEvent_Quest : Leisure_SceneEvent
{
    public Leisure_SceneEvent_Quest()
    {
        eventType = ENUM_LeisureEventType.ENUM_LeisureEventType_Quest;
    }
    /// <summary>
    /// Returns Quest when any quest in the InProgress state targets this scene and meets its
    /// conditions. Null entries and quests not yet started are skipped.
    /// </summary>
    public override ENUM_LeisureEventType CheckHoldEvent(int sceneGUID)
    {
        // Quest data is read from the player's dictionary values. A null dictionary counts as no
        // event.
        var related = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        if (related == null)
        {
            return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
        }
        foreach (var questData in related.Values)
        {
            if (questData == null)
            {
                continue;
            }
            if (questData.emState != ENUM_QuestState.ENUM_QuestState_InProgress)
            {
                continue;
            }
            // A missing quest template is passed on as null, and IsShowing treats it as not
            // showing.
            S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData(questData.iDBFID);
            if (IsShowing(questTmp, sceneGUID))
            {
                return eventType;
            }
        }
        return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
    }
    private bool IsShowing(S_Quest_Tmp questTmp, int sceneGUID)
    {
        if (questTmp == null)
        {
            return false;
        }
        // Scene quests match on scene ID alone. All quests must match the scene and pass every
        // condition that is set. A value of -1 marks a count, ability or level condition as unset,
        // and 0 does the same for title level and event flag. Any other completion type never
        // shows.
        switch (questTmp.QuestComplete)
        {
            case ENUM_QuestCompleteType.ENUM_QuestCompleteType_Scene:
                return questTmp.SceneID == sceneGUID;
            case ENUM_QuestCompleteType.ENUM_QuestCompleteType_All:
                {
                    if (questTmp.SceneID != sceneGUID)
                    {
                        return false;
                    }
                    if (questTmp.FinishCount > -1)
                    {
                        int finishCount = 0;
                        int loopcount = 0;
                        // Sums work finish counts over the inclusive GUID range, stopping after
                        // 500 IDs. For example, a range of 10 to 12 adds three counts, and the
                        // quest fails if that sum is below FinishCount.
                        for (int tmpID = questTmp.WageEarnersGUID_Begin; tmpID <= questTmp.WageEarnersGUID_End; tmpID++)
                        {
                            if (loopcount >= 500)
                            {
                                break;
                            }
                            finishCount += SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(tmpID);
                            loopcount++;
                        }
                        if (finishCount < questTmp.FinishCount)
                        {
                            return false;
                        }
                    }
                    if (questTmp.AbilityValue > -1 && SWDApplication.instance.roleSystem.GetTotalAbility(questTmp.AbilityType) < questTmp.AbilityValue)
                    {
                        return false;
                    }
                    if (questTmp.NoticeCount > -1)
                    {
                        // When both a notice target type and a group are set, each count must
                        // separately reach NoticeCount.
                        if ((int)questTmp.NoticeTargetType > -1)
                        {
                            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishCount(questTmp.NoticeTargetType) < questTmp.NoticeCount)
                            {
                                return false;
                            }
                        }
                        if ((int)questTmp.NoticeTargetGroup > -1)
                        {
                            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishGroupCount(questTmp.NoticeTargetGroup) < questTmp.NoticeCount)
                            {
                                return false;
                            }
                        }
                    }
                    if (questTmp.RoleLevel > -1)
                    {
                        if (SWDApplication.instance.roleSystem.GetRole_Level() < questTmp.RoleLevel)
                        {
                            return false;
                        }
                    }
                    if (questTmp.TitleLevel > 0)
                    {
                        bool isFinish = false;
                        // A title group of -1 accepts the title level in any group. Otherwise the
                        // level must be reached in the named group.
                        if (questTmp.TitleGroup == (ENUM_SavvyType)(-1))
                        {
                            isFinish = SWDApplication.instance.roleSystem.CheckTitleLevelByAny(questTmp.TitleLevel);
                        }
                        else
                        {
                            isFinish = SWDApplication.instance.roleSystem.CheckTitleLevelByGroup(questTmp.TitleGroup, questTmp.TitleLevel);
                        }
                        if (isFinish == false)
                        {
                            return false;
                        }
                    }
                    if (questTmp.CheckEventFlag > 0)
                    {
                        if (SWDApplication.instance.roleSystem.GetRole_EventFlag(questTmp.CheckEventFlag) == false)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            default:
                return false;
        }
    }
}
