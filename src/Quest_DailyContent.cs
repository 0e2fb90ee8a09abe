/*
 * Fills one daily quest row from its QuestDailyDB template and the player's daily counters, and
 * keeps the ID for the reward checks and the claim request. The reward button appears only when
 * the quest is finished and its reward not yet taken (not dirty), and the finish icon marks a
 * reward already taken.
 */
using UnityEngine;

public class Quest_DailyContent : MonoBehaviour
{
    public UILabel questTitle;
    public UISprite questIcon;
    public UILabel questDescription;
    public UIProgressBar questProgress;
    public UILabel questProgressLabel;
    public UILabel questReward;
    public UISprite questRewardIcon;
    public GameObject questRewardButton;
    public GameObject questFinishIcon;

    int dailyQuestID = 0;

    void Start()
    {

    }

    public void SetDailyQuestInfo(int questID)
    {
        // With function switch 16 at 0 nothing is filled, and dailyQuestID keeps its previous
        // value.
        if( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_16) == 0 )
        {
            return;
        }

        dailyQuestID = questID;

        S_QuestDaily_Tmp tmpData = GameDataDB.QuestDailyDB.GetData(questID);
        if( tmpData == null )
        {
            return;
        }

        questTitle.text = tmpData.Name;

        // Only type 8 notes receive the monthly count as a format argument.
        if( tmpData.Type == ENUM_QuestDailyType.ENUM_QuestDailyType_8 )
            questDescription.text = string.Format( tmpData.Note, SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMonthlyCount );
        else
            questDescription.text = tmpData.Note;

        // Progress is read from sCount at the index of the quest's type, so daily quests of one
        // type share a counter. Example: count 3 and condition 5 show "3/5" and a bar at 0.6.
        int count = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.sCount[(int)tmpData.Type];
        int condition = tmpData.Condition;

        questProgressLabel.text = count.ToString() + "/" + condition.ToString();
        questProgress.value = (float)count / (float)condition;

        SWDApplication.instance.rewardSystem.SetRewardInfoForm(tmpData.RewardGUID, questReward, questRewardIcon);

        if( CheckFinishReward() )
        {
            questRewardButton.SetActive(true);
        }
        else
        {
            questRewardButton.SetActive(false);
        }

        // The finish icon is only switched on here, never off.
        if (CheckGotReward())
        {
            questFinishIcon.SetActive(true);
        }
    }

    public bool CheckGotReward()
    {
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckDirty(dailyQuestID);
    }

    public bool CheckFinishReward()
    {
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckFinish(dailyQuestID) && !CheckGotReward();
    }

    /// <summary>
    /// Sends the claim for the ID last stored by SetDailyQuestInfo; dailyQuestID is 0 before any
    /// call.
    /// </summary>
    public void GetDailyReward()
    {
        JsonSlot_Quest.QuestDailyReward(dailyQuestID);
    }
}
