/*
 * Drives the incident screens: the event list, the content page, the reply page, and the solve and
 * news panels, all fed from the player's role data and the support template database. A triggered
 * incident flows through OnReceiveIncidentTrigger, which stores the template and page type and
 * starts a dialogue; OnDialogEnd then opens the content page. Picking a list entry fills the
 * content or reply page instead. CheckReply either shows a pending offline reply or tests
 * completion and closes the case through OnConditionReach. supportTmp, currType and diamondCount
 * are shared across these calls, so SetContentUI must have run before a diamond close uses
 * diamondCount.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class IncidentManager : MonoBehaviour {

	/// <summary>
	/// 當前應援案件資料
	/// </summary>
	public S_Support_Tmp supportTmp 
	{
		get { return m_Tmp; }
		private set { m_Tmp = value; }
	}
	private S_Support_Tmp m_Tmp				= null;
	/// <summary>當前頁面類型</summary>
	public EIncidentType currType			{ get; private set; }

	/// <summary>
	/// 解鎖出現的角色ID
	/// </summary>
	public int unlockRoleID					{ get; private set; }

    public Incident_FriendTable friendTable;
    public Incident_GetAssistanceTable getAssistanceTable;
    public Incident_ListTable incidentListTable;
    public Incident_ContentTable contentTable;
    public Incident_CloseUpTable closeUpTable;
	public Incident_ShortMessageTable				shortMessageTable;
    
	/// <summary>
	/// Set only by OnClickNewsReturn and cleared by OnDialogEnd, so only a dialogue started from
	/// the news entry opens the content page when it ends.
	/// </summary>
	private bool isOpenContent				= false;

    public Incident_SolveTable solveTable;
    public Incident_NewsTable newsTable;

    public Incident_ButtonIcon buttonICON;

    public Incident_ReplyTable replyTable;
    /// <summary>
    /// Diamond price for the unfilled helper slots, computed in SetContentUI and spent by the
    /// CostDiamond branch of OnConditionReach.
    /// </summary>
    private int diamondCount;

	/// <summary>
	/// Paired index by index with lockUISprs in LockGOsSwitch, so lockUISprs must be at least as
	/// long as lockGOs.
	/// </summary>
	[SerializeField]
	GameObject[]											lockGOs		= null;
	public	UISprite[]										lockUISprs	= null;

	void Awake()
	{
		// Registers this instance with the incident system before asking it to check for new
		// messages, so that system can call back into this manager.
		SWDApplication.instance.incidentSystem.incidentMager = this;
		SWDApplication.instance.incidentSystem.CheckNewMessage();
	}

	/// <summary>
	/// (入口：新聞)
	/// </summary>
	public void OnClickNewsReturn()
	{
		// Arms OnDialogEnd to open the content page once this dialogue finishes.
		isOpenContent			= true;
		SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Event;
		// Reads supportTmp, so it must already hold a template; OnReceiveIncidentTrigger sets it
		// just before calling here.
		SWDApplication.instance.dialogueSystem.StartDialogue(supportTmp.DialogueGUID);
	}

	/// <summary>
	/// 對話結束時要做的事
	/// </summary>
	public void OnDialogEnd()
	{
		// Dialogues not started from the news entry leave the flag false and end here without
		// changing the UI.
		if(isOpenContent)
		{
			isOpenContent		= false;
			//開Content		
			incidentListTable.UISwitch(false);
			// Content is filled while the list is hidden and before the content table is shown.
			SetContentUI();
			contentTable.UISwitch(true);
			//通知BUTTON自己被打開了
			buttonICON.OnOpenIncidentUI();
			// When the player holds a support event with a nonzero template ID, a notice built
			// from system sentence 5027 and that template's LessenViews is shown.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.
			    sRoleBaseData.sSupportEvent !=null && 
			    SWDApplication.instance.roleSystem.m_PlayerRoleData.
			    sRoleBaseData.sSupportEvent.iDBFID!=0)
			{
				S_Support_Tmp tmp = GameDataDB.SupportDB.GetData(SWDApplication.instance.
				                                                 roleSystem.m_PlayerRoleData.
				                                                 sRoleBaseData.sSupportEvent.iDBFID);
				if (tmp != null)
				{
					string message = SentenceManager.GetSystemSentence(5027);
					MessageSwitch(true,string.Format(message,tmp.LessenViews));
				}
			}

		}

	}

	/// <summary>
	/// 點下事件列表中的按鈕(入口：事件列表)
	/// </summary>
	public void OnClickIncidentListBox(Incident_ListBox listBox)
	{
		//丟入頁面中的資料是什麼
		currType						= listBox.type;
		//把表顯示出來
		switch (currType)
		{
			//公務事件
		case EIncidentType.Clearance:
			// Clearance and Support load the template from the player's matching event and open
			// the content page; Other opens the reply page instead.
			supportTmp					= GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID);
			//給內容資料
			SetContentUI();
			//開他
			incidentListTable.ChangeUIToContent();
			break;
			//應援事件
		case EIncidentType.Support:
			supportTmp					= GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID);
			//給內容資料
			SetContentUI();
			//開他
			incidentListTable.ChangeUIToContent();
			break;
			//其他事件
		case EIncidentType.Other:
			// The list box's iId is the offline message key; the dictionary indexer throws if that
			// key is absent.
			S_OfflineMessage message	= SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage[listBox.iId];
			supportTmp					= GameDataDB.SupportDB.GetData(message.iDBFID);
			string messageType			= string.Empty;
			//先改變回應資料：
			switch (message.emType)
			{
				//請求公務支援
			case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestClearance:
				// Only the two request types get a suffix; any other message type leaves the reply
				// text as the sender name alone.
				messageType				= SentenceManager.GetSystemSentence(5013);
				break;
				//請求應援支援
			case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport:
				messageType				= SentenceManager.GetSystemSentence(5014);
				break;
			}
			replyTable.SetContent(message.strSenderRoleName + messageType);
			replyTable.msgID			= listBox.iId;
			//改變大頭貼與對話框
			int roleID					= message.iSenderRoleID;
			// Friends get their face built from salon data; anyone else gets a locked face.
			if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(roleID))
			{
				replyTable.iFace.SetLockStatus(false);
				S_SocialData friendData	= SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[roleID];
				
				// sSalonID is read by position: 0 hair, 4 head, 1 eyes, 3 blush, 2 mouth, so it
				// needs at least five entries.
				replyTable.iFace.SetHairPartTexture(friendData.sSalonID[0],friendData.iHairColor);
				replyTable.iFace.SetHeadPartTexture(friendData.sSalonID[4]);
				replyTable.iFace.SetEyesPartTexture(friendData.sSalonID[1]);
				replyTable.iFace.SetBlushPartTexture(friendData.sSalonID[3]);
				replyTable.iFace.SetMouthPartTexture(friendData.sSalonID[2]);
			}
			else
			{
				replyTable.iFace.SetLockStatus(true);
			}
			//直接幫使用者回答
			replyTable.SetSpendStamina(0);
			// Replying costs no stamina, and the money reward falls back to 0 when the template is
			// not found.
			replyTable.SetReward(string.Empty,supportTmp != null ? supportTmp.GiveMoney : 0);
			//開他
			incidentListTable.ChangeUIToReply();
			break;
		}

	}

	/// <summary>
	/// Fills the content page from the player's current clearance or support event: title, theme,
	/// effect text, deadline, ask status, helper faces and the diamond price for unfilled slots.
	/// </summary>
	public void SetContentUI()
	{
		// With no template nothing on the page is touched, and diamondCount keeps its previous
		// value.
		if(supportTmp == null)
			return;

		string typeMessage					= string.Empty;
		string typeTheme					= string.Empty;
		string typeEffect					= string.Empty;
		//接受案件角色
		int[] receiveIDs					= null;
		int[] sendRoleID					= null;

		switch (supportTmp.Type)
		{
		// The theme comes from the template of the player's own event, not from supportTmp, and
		// falls back to empty text when that lookup fails.
		case ENUM_SupportType.ENUM_SupportType_Clearance:
			S_Support_Tmp tmpC				= GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID);
			if (tmpC != null)
			{
				typeTheme					= tmpC.Theme;
			}
			else
			{
				typeTheme					= string.Empty;
			}
			typeMessage						= SentenceManager.GetSystemSentence(5010);
			typeEffect						= SentenceManager.GetSystemSentence(5003);
			receiveIDs						= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sReceiveRoleID;
			//截止時間
			contentTable.deadline			= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sEndTime;
			//發送者
			sendRoleID						= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sSendRoleID;
			//設置發送者不存在
			if(contentTable.deadline < S_Tools.GetServerDateTime())
			{
				contentTable.SetAskStatus(false);
			}
			else
			{
				// Ask status turns true at the first nonzero sender ID and stops; each zero before
				// it sets false. For example, {0, 17} sets false and then true. An empty array
				// leaves the status unchanged.
				for(int i = 0 ; i < sendRoleID.Length ; i++)
				{
					if(sendRoleID[i] != 0)
					{
						contentTable.SetAskStatus(true);
						break;
					}
					else
					{
						contentTable.SetAskStatus(false);
					}
				}
			}
			break;
		case ENUM_SupportType.ENUM_SupportType_Support:
			S_Support_Tmp tmpS				= GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID);
			if (tmpS != null)
			{
				typeTheme					= tmpS.Theme;
			}
			else
			{
				typeTheme					= string.Empty;
			}
			typeMessage						= SentenceManager.GetSystemSentence(5011);
			typeEffect						= SentenceManager.GetSystemSentence(5002);
			receiveIDs						= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sReceiveRoleID;
			//截止時間
			contentTable.deadline			= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sEndTime;
			//發送者
			sendRoleID						= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sSendRoleID;
			//設置發送者不存在
			for(int i = 0 ; i < sendRoleID.Length ; i++)
			{
				// Same sender scan as Clearance, but with no deadline check first.
				if(sendRoleID[i] != 0)
				{
					contentTable.SetAskStatus(true);
					break;
				}
				else
				{
					contentTable.SetAskStatus(false);
				}
			}
			break;
		}

		//算出解鎖人數
		int max							= 0;
		for (int i = 0; i < receiveIDs.Length; i++) 
		{
			if(receiveIDs[i] == 0)
			{
				max					+= 1;
			}
		}
		//把有的放上去
		int hadFriendCount				= 0;
		// Without friend slots the method returns here, before the diamond price and texts are
		// set.
		if(contentTable.friends == null)
			return;

		// Slot j shows receiver j; a zero ID means an empty slot and is left for the locking pass
		// below.
		for (int j = 0; j < contentTable.friends.Length; j++) 
		{
			// Empty slots are skipped here; the next loop locks them.
			if(receiveIDs[j] == 0)
				continue;

			//有朋友
			if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(receiveIDs[j]))
			{
				contentTable.friends[j].SetTick(true);
				contentTable.friends[j].iFace.SetLockStatus(false);
				
				S_SocialData friendData		= SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[receiveIDs[j]];
				contentTable.friends[j].iFace.SetHairPartTexture(friendData.sSalonID[0],friendData.iHairColor);
				contentTable.friends[j].iFace.SetHeadPartTexture(friendData.sSalonID[4]);
				contentTable.friends[j].iFace.SetEyesPartTexture(friendData.sSalonID[1]);
				contentTable.friends[j].iFace.SetBlushPartTexture(friendData.sSalonID[3]);
				contentTable.friends[j].iFace.SetMouthPartTexture(friendData.sSalonID[2]);
				//累積計數
				hadFriendCount += 1;
			}
		}

		//沒朋友
		for (int i = 0; i < contentTable.friends.Length; i++) 
		{
			// Locks every slot that is empty or whose receiver is not in the friend list, so each
			// slot ends either ticked and unlocked or unticked and locked.
			if(receiveIDs[i] != 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(receiveIDs[i]))
				continue;
			contentTable.friends[i].iFace.SetLockStatus(true);
			contentTable.friends[i].SetTick(false);
		}

		// Empty and non-friend slots are both charged. For example, UnlockDiamond 5 with 3 slots
		// and 1 friend gives 5 × (3 − 1) = 10.
		diamondCount = supportTmp.UnlockDiamond * (contentTable.friends.Length - hadFriendCount);
		contentTable.SetDiamondCount(diamondCount);
		//填入文本
		contentTable.SetTitle(typeMessage);
		contentTable.SetRemark(typeTheme);
		contentTable.SetEffectContent(typeEffect);
	}

	/// <summary>
	/// (入口：回答)
	/// </summary>
	public void CheckReply()
	{
		// Entry after answering: shows the first live reply for the current page type, otherwise
		// tests whether the case can be closed.
		bool hadMessage						= false;
		Dictionary<int,S_OfflineMessage> offlineMessages = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage;
        S_OfflineMessage message            = null;
        //檢查訊息類型回應跟理論不符換成這樣
		foreach (S_OfflineMessage tempMessages in offlineMessages.Values) 
		{
            // Clearance and Support keep only their matching return type. For Other there is no
            // case, so any message passes this filter.
            switch (currType)
            {
                case EIncidentType.Clearance:
                    if (tempMessages.emType != ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnClearance)
                        continue;
                    break;
                case EIncidentType.Support:
                    if (tempMessages.emType != ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnSupport)
                        continue;
                    break;
            }

				// Expired messages are skipped. Dictionary order decides which of several live
				// messages is used.
				if(tempMessages.sEndTime < S_Tools.GetServerDateTime())
					continue;

				message						= tempMessages;
				hadMessage					= true;
				break;

		}

		// This local is separate from the supportTmp property, so the property is not changed
		// here.
		S_Support_Tmp supportTmp = null;
		if(message != null)
			supportTmp			= GameDataDB.SupportDB.GetData(message.iDBFID);

		//有人回應
		if(hadMessage)
		{
			// Marks the assistance page as showing a reply from another player; OnClickReplyFriend
			// sets it false for the player's own reply.
			getAssistanceTable.isPost		= true;
			UIFade.FadeOutFadeIn(null, getAssistanceTable.gameObject);
			//填入事件ID，這個id用來丟回文時用，得到回文人資料後setContent
			if(message != null)
				getAssistanceTable.offlineMsgID			= message.iID;
			if(message != null)
			{
				string con				= string.Format(SentenceManager.GetSystemSentence(5020),
				                                        message.strSenderRoleName);
				getAssistanceTable.SetContent(con);
				getAssistanceTable.SetFriendHead(true,message.iSenderRoleID);

			}
			//填入報酬，得到支援資料後setAcquisition
			if(supportTmp != null)
			{
				// A template with no positive money shows an empty reward. A missing template
				// leaves the previous reward in place.
				if(supportTmp.GiveMoney <= 0)
				{
					getAssistanceTable.SetAcquisition(string.Empty,0,string.Empty,0);
				}
				else
				{
					getAssistanceTable.SetAcquisition("icon_Money",supportTmp.GiveMoney,string.Empty,0);
				}
			}

		}
		else //沒人回應
		{
			// With no live reply, Clearance closes only when its finish check passes, and an
			// expired Support event closes as a failure. Other does nothing here.
			bool canFinish						= false;
			//這裡是檢查達成條件插入的地方(目前只有公務與應援)
			switch (currType)
			{
                case EIncidentType.Clearance:
                    canFinish                   = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.CheckFinish();

                    if (canFinish)
                        OnConditionReach(ENUM_CloseSupportType.ENUM_CloseSupportType_Finish);

                    break;

                case EIncidentType.Support:
                    // An expired support event is treated as a failure before its finish condition
                    // is ever checked.
                    DateTime endTImeS           = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sEndTime;

                    //檢查這個應援案件過期了沒 -> 時間 < 現在
                    if (endTImeS < S_Tools.GetServerDateTime())
                    {
                        //顯示過期 相等於使用者按下NO
                        OnConditionReach(ENUM_CloseSupportType.ENUM_CloseSupportType_Fail);
                    }
                    else //否則 -> 檢查完成條件
                    {
                        canFinish               = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.CheckFinish();

                        if (canFinish)
                        {
                            OnConditionReach(ENUM_CloseSupportType.ENUM_CloseSupportType_Finish);
                        }
                    }
                    break;
			}
		}
	}

	/// <summary>
	/// (解決事件)
	/// </summary>
	public void OnConditionReach(ENUM_CloseSupportType type)
	{
		//換SOLVE TABLE畫面要的資料
		DateTime temp						= S_Tools.GetServerDateTime();
		// The solve panel always shows the current server date, whatever the close type.
		solveTable.SetData(temp.Year,temp.Month,temp.Day,temp.DayOfWeek);
		
		//目前玩家名稱
		string sentence_roleName			= SWDApplication.instance.roleSystem.GetRoleName();

		// The description sentence depends on whether the event's first receiver ID is nonzero,
		// and that ID is also stored in unlockRoleID.
		switch (type)
		{
            case ENUM_CloseSupportType.ENUM_CloseSupportType_Finish:
                switch (currType)
                {
                    case EIncidentType.Clearance:
                        unlockRoleID        = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sReceiveRoleID[0];

                        //發送者存在
                        if (unlockRoleID != 0)
                        {
                            string description = string.Format(SentenceManager.GetSystemSentence(5021), sentence_roleName);
                            solveTable.SetDescription(description);
                        }
                        //只有單純解決
                        else
                        {
                            string description = string.Format(SentenceManager.GetSystemSentence(5025), sentence_roleName);
                            solveTable.SetDescription(description);
                        }

                        //call json關閉公務
                        JsonSlot_OfflineMessage.CloseClearance(ENUM_CloseClearanceType.ENUM_CloseClearanceType_Finish);

                        break;
                    case EIncidentType.Support:
                        unlockRoleID        = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sReceiveRoleID[0];

                        //發送者存在
                        if (unlockRoleID != 0)
                        {
                            string description = string.Format(SentenceManager.GetSystemSentence(5022), sentence_roleName);
                            solveTable.SetDescription(description);
                        }
                        //只有單純解決
                        else
                        {
                            string description = string.Format(SentenceManager.GetSystemSentence(5026), sentence_roleName);
                            solveTable.SetDescription(description);
                        }

                        // Passes the Finish close type through to the support close request.
                        JsonSlot_OfflineMessage.CloseSupport(type);

                        break;
                }
                break;

			// Closes only when CheckCostItem accepts diamondCount from the last SetContentUI.
			// Otherwise nothing on the solve panel beyond the date changes and no close request is
			// sent.
			case ENUM_CloseSupportType.ENUM_CloseSupportType_CostDiamond:
				//DB也要扣 -> 兌現寶石
				if(SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1,diamondCount))
				{
					switch (currType)
					{
					case EIncidentType.Clearance:
						unlockRoleID			= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.
						sClearanceEvent.sReceiveRoleID[0];
						//發送者存在
						if(unlockRoleID != 0)
						{
							string des			= string.Format(SentenceManager.GetSystemSentence(5021)
							                                    ,sentence_roleName);
							solveTable.SetDescription(des);
						}
						//只有單純解決
						else
						{
							string des			= string.Format(SentenceManager.GetSystemSentence(5025)
							                                    ,sentence_roleName);
							solveTable.SetDescription(des);
						}

						//call json
						JsonSlot_OfflineMessage.CloseClearance(ENUM_CloseClearanceType.
						                                       ENUM_CloseClearanceType_CostDiamond);
						break;
					case EIncidentType.Support:
						unlockRoleID		= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.
						sSupportEvent.sReceiveRoleID[0];
						//發送者存在
						if(unlockRoleID != 0)
						{
							string des		= string.Format(SentenceManager.GetSystemSentence(5022)
							                                ,sentence_roleName);
							solveTable.SetDescription(des);
						}
						//只有單純解決
						else
						{
							string des		= string.Format(SentenceManager.GetSystemSentence(5026)
							                                ,sentence_roleName);
							solveTable.SetDescription(des);
						}
						
						//call json
						JsonSlot_OfflineMessage.
							CloseSupport(type);
						break;
					}
				}
				break;

			// A failed Support case still gets a description and a close request with the Fail
			// type.
			case ENUM_CloseSupportType.ENUM_CloseSupportType_Fail:
				Debug.Log("過期!");
				switch (currType)
				{
				case EIncidentType.Clearance:
					break;
				case EIncidentType.Support:
					unlockRoleID		= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.
					sSupportEvent.sReceiveRoleID[0];

					//發送者存在
					if(unlockRoleID != 0)
					{
						string des		= string.Format(SentenceManager.GetSystemSentence(5022)
						                                ,sentence_roleName);
						solveTable.SetDescription(des);
					}
					//只有單純解決
					else
					{
						string des		= string.Format(SentenceManager.GetSystemSentence(5026)
						                                ,sentence_roleName);
						solveTable.SetDescription(des);
					}
					
					//call json
					JsonSlot_OfflineMessage.CloseSupport(type);
					break;
				}
				break;
		}
	}

	/// <summary>
	/// (當回應用戶按下browsed)
	/// </summary>
	public void OnReplyBrowsed(int msgID)
	{

		// Marks a reply as seen through the request that matches the current page type; Other
		// sends nothing.
		switch (currType)
		{
            case EIncidentType.Clearance:
                JsonSlot_OfflineMessage.ProcClearance(msgID);
                break;

            case EIncidentType.Support:
                JsonSlot_OfflineMessage.ProcSupport(msgID);
                break;
		}
	}

	/// <summary>
	/// 使用者按下可以回答清單中一個朋友(入口：index裡的朋友)
	/// </summary>
	public void OnClickReplyFriend(int msgID)
	{
		//找出offlineMessage的類型
		S_OfflineMessage message			= SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage[msgID];
		//得到支援tmp (報酬不過目前應援跟公務都一樣)
		S_Support_Tmp supportTmp			= GameDataDB.SupportDB.GetData(message.iDBFID);
		//報酬
		if (supportTmp != null)
		{
			// The reward shows money only when GiveMoney is positive. A missing template leaves
			// the reward untouched.
			if(supportTmp.GiveMoney > 0)
			{
				getAssistanceTable.SetAcquisition("icon_Money",supportTmp.GiveMoney,string.Empty,0);
			}
			else
			{
				getAssistanceTable.SetAcquisition(string.Empty,0,string.Empty,0);
			}
			
		}


		// The player's own reply shows no friend head.
		getAssistanceTable.SetFriendHead(false,0);
		string content						= string.Format(SentenceManager.GetSystemSentence(5023),
		                                                    message.strSenderRoleName);
		getAssistanceTable.SetContent(content);
		getAssistanceTable.isPost			= false;
		// The return request follows the message's own type, not currType; other types send
		// nothing.
		switch (message.emType)
		{
            case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestClearance:
                JsonSlot_OfflineMessage.ReturnClearance(msgID);
                break;

            case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport:
                JsonSlot_OfflineMessage.ReturnSupport(msgID);
			    break;
		}
	}

    /// <summary>
    /// 更新按鈕iICON
    /// </summary>
    public void UpdateButtonICON()
    {
        // Re-runs the incident checks, so the button shows only while some check finds pending
        // content.
        buttonICON.SetICON(true);
    }

    #region MessageShow
    
    /// <summary>
	/// 公告訊息GO
	/// </summary>
	[SerializeField] GameObject m_MessageGO = null;

	/// <summary>
	/// 公告訊息UILabel
	/// </summary>
	[SerializeField] UILabel m_UILabMessageText = null;

	/// <summary>
	/// 開關公告訊息
	/// </summary>
	void MessageSwitch( bool sw, string text ="" )
	{
		// Either object may be unassigned; each one is updated only when it is set.
		if( m_MessageGO != null )
			m_MessageGO.SetActive(sw);
		
		if( m_UILabMessageText != null )
			m_UILabMessageText.text = text;
	}

	/// <summary>
	/// 滑過開關公告訊息
	/// </summary>
	public void OnClickMessage()
	{
		// Fades the notice out and clears its text for the next MessageSwitch.
		UIFade.FadeOutFadeIn(m_MessageGO, null);
		
		if( m_UILabMessageText != null )
			m_UILabMessageText.text = string.Empty;
    }
    #endregion
	/// <summary>
	/// 接收到事件觸發
	/// </summary>
	public void OnReceiveIncidentTrigger(S_Support_Tmp tmp)
	{
		// With no template the UI is left as it was.
		if(tmp == null)
			return;

		//先把UI全關了
		incidentListTable.UISwitch(false);
		contentTable.UISwitch(false);
		

		// Stored before the type switch because OnClickNewsReturn later reads it to start the
		// dialogue.
		supportTmp						= tmp;
		
		//先把現在的類型枚舉存起來	 	
		string strInitText				= string.Empty;
		// A template of any other type keeps the previous currType and leaves the news text empty.
		switch (supportTmp.Type)
		{
		case ENUM_SupportType.ENUM_SupportType_Clearance:
			currType			= EIncidentType.Clearance;
			strInitText			= SWDApplication.instance.roleSystem.GetRoleName() + SentenceManager.GetSystemSentence(5018);
			break;
		case ENUM_SupportType.ENUM_SupportType_Support:
			currType			= EIncidentType.Support;
			strInitText			= SWDApplication.instance.roleSystem.GetRoleName() + SentenceManager.GetSystemSentence(5019);
			break;
		}
		//打開新聞框
		DateTime temp					= S_Tools.GetServerDateTime();
		// The news panel shows today's server date and the role-name line built above.
		newsTable.SetData(temp.Year,temp.Month,temp.Day,temp.DayOfWeek);
        
		newsTable.SetDescription(strInitText);
		// Starts the dialogue at once; the content page opens only when OnDialogEnd runs.
		OnClickNewsReturn();

	}
	
	/// <summary>
	/// 將支援iICON與調查iICON的collider取消，讓當有新事件時按鈕暫時無法被使用
	/// </summary>
	public void LockGOsSwitch(bool sw)
	{
		// A null lockGOs array means there is nothing to lock.
		if(lockGOs == null)
			return;
		
		for (int i = 0; i < lockGOs.Length; i++) 
		{
			// Each lock object needs a Collider; disabled buttons are tinted half grey and enabled
			// ones white.
			lockGOs [i].GetComponent<Collider>().enabled		= sw;
			lockUISprs[i].color 				= sw ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
			// Turning the object off and on runs its OnDisable and OnEnable handlers and leaves it
			// active.
			lockGOs[i].SetActive(false);
			lockGOs[i].SetActive(true);
		}
	}

	void OnEnable()
	{
		// Buttons are locked on enable while a clearance event is pending; nothing here unlocks
		// them.
		if(SWDApplication.instance.incidentSystem.CheckClearanceEvent())
		{
			LockGOsSwitch(false);
		}
	}
}
