/*
 * Shows one quest from a list of quest IDs in a panel: its title, text, up to two rewards and a
 * progress string, with page buttons to cycle through the list. SetQuestInfo picks the starting
 * quest, preferring the first one the player has already accomplished, and SetQuestDetail loads
 * its template from GameDataDB.QuestDB and fills every widget. QuestID, questTmp and rewards are
 * shared state that SetQuestDetail sets before the reward and progress helpers read them. Update
 * polls the player's quest data every fifth frame and, when the shown quest is accomplished, plays
 * the finish animation and arms the claim button.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_QuestContent : MonoBehaviour
{
	// Quest
	public GameObject questObject;
	public UILabel questTitle;
	public UILabel questContent;
	public Quest_RewardContent rewardOne;
	public Quest_RewardContent rewardTwo;
	public Quest_ReceiveQuestReward receiveReward;
	public Quest_FinishAnimation finishShow;
	// Complete State
	public UILabel questCompleteRate;
	// Page Buttons
	public GameObject pageButtons;
	// Quest Tmp Data
	private int[] questIDs;
	private S_Quest_Tmp questTmp;
	/// <summary>
	/// ID of the quest on screen; Update, ContainQuest and GetQuestData all key the player's quest
	/// dictionary by it.
	/// </summary>
	private int QuestID;
	/// <summary>
	/// Index of the shown quest within questIDs, moved by PageLeft and PageRight and set by
	/// SetQuestInfo when it picks an accomplished quest.
	/// </summary>
	private int pageCount;
	// Reward Type
	private enum RewardType
	{
		OpenEvent = 1,
		Clothes = 2,
		Item = 3,
		Money = 4,
		Diamond = 5,
		AP = 6,
		Exp = 7,
	}
	/// <summary>
	/// Reward kinds found on the current quest template, in the order CheckRewardType adds them;
	/// only the first two get a widget.
	/// </summary>
	private List<RewardType> rewards = new List<RewardType>();
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	void OnEnable()
	{
		// Each time the panel is enabled the finish animation is cleared, so Update can play it
		// again for an accomplished quest.
		finishShow.Reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Check each quest state
		if(!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(QuestID))
		{
			// Returning here also keeps the dictionary indexing below from running on a key the
			// player does not hold.
			return;
		}
		if((Time.frameCount % 5) == 0)	// To avoid multiple close, use the Frame Count Mod as a gate
		{
			// Accomplish shows the finish animation once, guarded by isShow, and arms the claim
			// button with the current QuestID. InProgress undoes both. Other states leave the view
			// as it is.
			if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[QuestID].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				if(!finishShow.isShow)
				{
					finishShow.ShowFinish();
				}
				receiveReward.gameObject.SetActive(true);
				receiveReward.SetQuestGUID(QuestID);
			}
			else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[QuestID].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
			{
				finishShow.Reset();
				receiveReward.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Takes a new quest list and chooses the quest to open on. An empty list goes to
	/// SetQuestDetail(0), a single entry is shown directly, and a longer list opens on the first
	/// quest the player has accomplished, else on the first entry. Example: IDs [11, 12, 13] with
	/// 12 and 13 accomplished gives pageCount 1 and QuestID 12.
	/// </summary>
	public void SetQuestInfo(int[] questGUID)
	{
		questIDs = questGUID;
		if(questIDs.Length == 0)
		{
			SetQuestDetail(0);
			return;
		}
		// check accomplish first
		QuestID = 0;
		if(questIDs.Length < 2)
		{
			QuestID = questIDs[0];
		}
		else
		{
			for(int i = 0; i < questIDs.Length; i++)
			{
				if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questIDs[i]))
				{
					S_QuestData qd = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questIDs[i]];
					if(qd.emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
					{
						// QuestID 0 marks that nothing is chosen yet, so later accomplished
						// matches do not replace the first one.
						if(QuestID == 0)
						{
							pageCount = i;
							QuestID = questIDs[pageCount];
						}
					}
				}
			}
			// No accomplished quest was found, so fall back to the first page.
			if(QuestID == 0)
			{
				pageCount = 0;
				QuestID = questIDs[0];
			}
		}
		SetQuestDetail(QuestID);
	}
	
	/// <summary>
	/// Loads the template for questid and fills the panel. Order matters: CheckRewardType fills
	/// rewards before both SetRewardContent calls read it, and QuestID is set before
	/// SetQuestCompleteType looks up the player's data. A missing template hides the whole quest
	/// object.
	/// </summary>
	private void SetQuestDetail(int questid)
	{
		QuestID = questid;
		questTmp = GameDataDB.QuestDB.GetData(QuestID);
		if(questTmp != null)
		{
			questTitle.text = questTmp.QuestName;
			questContent.text = questTmp.Note;
			CheckRewardType();
			SetRewardContent(0, rewardOne);
			SetRewardContent(1, rewardTwo);
			SetQuestCompleteType();
			// Each newly shown quest starts with the finish animation cleared; Update replays it
			// within five frames if this quest is accomplished.
			finishShow.Reset();
			// Paging is offered only when there are at least two quests.
			if(questIDs.Length < 2)
			{
				pageButtons.SetActive(false);
			}
			else
			{
				pageButtons.SetActive(true);
			}
			questObject.SetActive(true);
		}
		else
		{
			questObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Rebuilds rewards from the template in a fixed order: clothes, item, money, diamond, AP,
	/// experience. An item counts only with both an ID and a positive count. Example: a template
	/// with money and AP only gives [Money, AP], so slot 0 shows money and slot 1 AP; a third
	/// reward would get no slot.
	/// </summary>
	private void CheckRewardType()
	{
		rewards.Clear();
		if(questTmp.ClothesGUID > 0)
		{
			rewards.Add(RewardType.Clothes);
		}
		if(questTmp.ItemGUID > 0 && questTmp.ItemCount > 0)
		{
			rewards.Add(RewardType.Item);
		}
		if(questTmp.Money > 0)
		{
			rewards.Add(RewardType.Money);
		}
		if(questTmp.Diamond > 0)
		{
			rewards.Add(RewardType.Diamond);
		}
		if(questTmp.AP > 0)
		{
			rewards.Add(RewardType.AP);
		}
		if(questTmp.ExpType > 0)
		{
			rewards.Add(RewardType.Exp);
		}
	}
	
	/// <summary>
	/// Fills one of the two reward widgets from rewards[rewardSlot], or hides it when the quest has
	/// no reward for that slot.
	/// </summary>
	private void SetRewardContent(int rewardSlot, Quest_RewardContent rewardContent)
	{
		if(rewardSlot >= rewards.Count || rewards.Count == 0)
		{
			rewardContent.gameObject.SetActive(false);
			return;
		}
		rewardContent.gameObject.SetActive(true);
		// Money, diamond, AP and experience sprites are taken from the GiftBox atlas; only the
		// item case swaps in the item's own atlas.
		UIAtlas _giftAtlas = ResourceManager.Instance.GetUI("GiftBox");
		switch(rewards[rewardSlot])
		{
		case RewardType.OpenEvent:
			rewardContent.SetClothesRewardAndShow(questTmp.OpenEventFlag);
			break;
		case RewardType.Clothes:
			rewardContent.SetClothesRewardAndShow(questTmp.ClothesGUID);
			break;
		case RewardType.Item:
			S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(questTmp.ItemGUID);
			if(itemTmp != null)
			{
				_giftAtlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
				rewardContent.SetItemRewardAndShow(itemTmp.IconSprite, questTmp.ItemCount, _giftAtlas);
			}
			break;
		case RewardType.Money:
			rewardContent.SetItemRewardAndShow("Title_Money", questTmp.Money, _giftAtlas);
			break;
		case RewardType.Diamond:
			rewardContent.SetItemRewardAndShow("Title_Gem", questTmp.Diamond, _giftAtlas);
			break;
		case RewardType.AP:
			rewardContent.SetItemRewardAndShow("Title_Action", questTmp.AP, _giftAtlas);
			break;
		case RewardType.Exp:
			// The sprite name carries the experience type, so ExpType 2 uses Title_Exp_2, while
			// the count shown is the Exp amount.
			rewardContent.SetItemRewardAndShow("Title_Exp_"+questTmp.ExpType.ToString(), questTmp.Exp, _giftAtlas);
			break;
		}
	}
	
	/// <summary>
	/// Steps to the previous quest, wrapping from the first to the last: with three quests,
	/// pageCount 0 becomes 2.
	/// </summary>
	public void PageLeft()
	{
		pageCount--;
		if(pageCount < 0)
		{
			pageCount = questIDs.Length - 1;
		}
		SetQuestDetail(questIDs[pageCount]);
	}
	
	/// <summary>
	/// Steps to the next quest, wrapping from the last back to index 0.
	/// </summary>
	public void PageRight()
	{
		pageCount++;
		if(pageCount >= questIDs.Length)
		{
			pageCount = 0;
		}
		SetQuestDetail(questIDs[pageCount]);
	}
	
	/// <summary>
	/// Builds a done/total string for quest iQuest. It also sets QuestID to iQuest, because
	/// GetQuestData reads the player's entry through that field; the cases that check the
	/// accomplished state therefore need an entry for iQuest in sQuestData. Returns an empty string
	/// when the template is missing, and also for completion types no case handles.
	/// </summary>
	public string GetQuestProgressString(int iQuest)
	{
		QuestID = iQuest;
		string strPersentage = string.Empty;
		S_Quest_Tmp quest = GameDataDB.QuestDB.GetData(iQuest);
		if( quest == null )
		{
			return strPersentage;
		}
		switch(quest.QuestComplete)
		{
		// For the All type, fcount counts each condition the template sets and dcount those the
		// player meets. Most conditions are enabled by a value above -1; TitleLevel and
		// CheckEventFlag need a value above 0. Example: a scene condition and a role level
		// condition where only the level is reached give 1/2.
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_All:
			int dcount = 0;
			int fcount = 0;
			if(quest.SceneID > -1)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.GetRole_SceneID() == quest.SceneID)
				{
					dcount++;
				}
			}
			if(quest.FinishCount > -1)
			{
				fcount ++;
				int wageTotal = 0;
				int counter = 0;
				// Sums finish counts over the inclusive ID range, stopping after 500 IDs;
				// GetWageFinishCount, used by the WageEarners type, has no such cap.
				for(int i = quest.WageEarnersGUID_Begin; i <= quest.WageEarnersGUID_End; i++)
				{
					if(counter >= 500)
					{
						break;
					}
					wageTotal += SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(i);
					counter++;
				}
				if(wageTotal >= quest.FinishCount)
				{
					dcount++;
				}
			}
			if(quest.AbilityValue > -1)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.GetTotalAbility(quest.AbilityType) >= quest.AbilityValue)
				{
					dcount++;
				}
			}
			if(quest.NoticeCount > -1 && (int)quest.NoticeTargetType > -1)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishCount(quest.NoticeTargetType) >= quest.NoticeCount)
				{
					dcount++;
				}
			}
			// A template with both a notice type and a notice group counts two conditions, each
			// compared with the same NoticeCount.
			if(quest.NoticeCount > -1 && (int)quest.NoticeTargetGroup > -1)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishGroupCount(quest.NoticeTargetGroup) >= quest.NoticeCount)
				{
					dcount++;
				}
			}
			if(quest.RoleLevel > -1)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.GetRole_Level() >= quest.RoleLevel)
				{
					dcount++;
				}
			}
			if(quest.TitleLevel > 0)
			{
				fcount ++;
				bool titleComplete = false;
				if(quest.TitleGroup == ENUM_SavvyType.EMPTY)
				{
					titleComplete = SWDApplication.instance.roleSystem.CheckTitleLevelByAny(quest.TitleLevel);
				}
				else
				{
					titleComplete = SWDApplication.instance.roleSystem.CheckTitleLevelByGroup(quest.TitleGroup, quest.TitleLevel);
				}
				if(titleComplete)
				{
					dcount++;
				}
			}
			if(quest.CheckEventFlag > 0)
			{
				fcount ++;
				if(SWDApplication.instance.roleSystem.GetRole_EventFlag(quest.CheckEventFlag))
				{
					dcount++;
				}
			}
			// An accomplished quest shows every condition as met, e.g. 3/3, whatever dcount says.
			if(GetQuestData().emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				strPersentage = fcount.ToString() + "/" + fcount.ToString();
			}
			else
			{
				strPersentage = dcount.ToString() + "/" + fcount.ToString();
			}
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_ServerEvent:
		// These types are shown from the quest state alone: 1/1 when accomplished, else 0/1.
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_Scene:
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom:
			if(GetQuestData().emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				strPersentage = "1/1";
			}
			else
			{
				strPersentage = "0/1";
			}
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_WageEarners:
			strPersentage = GetWageFinishCount(quest.WageEarnersGUID_Begin, quest.WageEarnersGUID_End).ToString() + "/" + quest.FinishCount.ToString();
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_Ability:
			strPersentage = GetAbilityValue(quest.AbilityType).ToString() + "/" + quest.AbilityValue.ToString();
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_NoticeTarget:
			strPersentage = GetNoticeTarget(quest.NoticeTargetType).ToString() + "/" + quest.NoticeCount.ToString();
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_NoticeTargetGroup:
			strPersentage = GetNoticeTargetGroup(quest.NoticeTargetGroup).ToString() + "/" + quest.NoticeCount.ToString();
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_RoleLevel:
			strPersentage = GetRoleLevel().ToString() + "/" + quest.RoleLevel.ToString();
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_TitleType:
			bool checkComplete = false;
			if(quest.TitleGroup == ENUM_SavvyType.EMPTY)
			{
				checkComplete = SWDApplication.instance.roleSystem.CheckTitleLevelByAny(quest.TitleLevel);
			}
			else
			{
				checkComplete = SWDApplication.instance.roleSystem.CheckTitleLevelByGroup(quest.TitleGroup, quest.TitleLevel);
			}
			if(!checkComplete)
			{
				strPersentage = "0/1";
			}
			else
			{
				strPersentage = "1/1";
			}
			break;
		case ENUM_QuestCompleteType.ENUM_QuestCompleteType_CheckEventFlag:
			// A template with no flag set (0 or less) shows as complete.
			if(quest.CheckEventFlag > 0 && !SWDApplication.instance.roleSystem.GetRole_EventFlag(quest.CheckEventFlag))
			{
				strPersentage = "0/1";
			}
			else
			{
				strPersentage = "1/1";
			}
			break;
		}
		return strPersentage;
	}
	
	/// <summary>
	/// Writes the progress line for the shown quest, and does nothing when the player has no entry
	/// for it. The first four characters of system sentence 10011 prefix the progress string.
	/// </summary>
	private void SetQuestCompleteType()
	{
		if(!ContainQuest())
		{
			return;
		}
		string compPersentage = SentenceManager.GetSystemSentence(10011).Substring(0,4)+GetQuestProgressString(QuestID);
		questCompleteRate.text = compPersentage;
	}
	
	private bool ContainQuest()
	{
		if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(QuestID))
		{
			return true;
		}
		return false;
	}
	
	private S_QuestData GetQuestData()
	{
		return SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[QuestID];
	}
	
	/// <summary>
	/// Adds the player's work finish counts over every ID from wageBegin to wageEnd inclusive; a
	/// range with begin above end gives 0.
	/// </summary>
	private int GetWageFinishCount(int wageBegin, int wageEnd)
	{
		int wageTotal = 0;
		for(int i = wageBegin; i <= wageEnd; i++)
		{
			wageTotal += SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(i);
		}
		return wageTotal;
	}
	
	private int GetAbilityValue(ENUM_AbilityType type)
	{
		return SWDApplication.instance.roleSystem.GetTotalAbility(type);
	}
	
	private int GetNoticeTarget(ENUM_NoticeTargetType type)
	{
		return SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishCount(type);
	}
	
	private int GetNoticeTargetGroup(ENUM_NoticeTargetGroup type)
	{
		return SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishGroupCount(type);
	}
	
	private int GetRoleLevel()
	{
		return SWDApplication.instance.roleSystem.GetRole_Level();
	}
}
