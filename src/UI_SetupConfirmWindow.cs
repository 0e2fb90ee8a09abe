/*
 * Builds a reusable confirm dialog with three mutually exclusive panels: a missing-item panel, a
 * plain-string panel and a main window panel. Each Setup method turns on one panel and fills its
 * labels. Inside the main window, confirm mode shows confirmButton and check mode shows
 * checkButton. Many message types attach an UltraTool to confirmButton or checkOk, configured with
 * an UltraType and often the caller's parameter. Check mode can also carry an OnDecideHandler that
 * OnClickYes or OnClickNo fires once. The object survives scene loads, so it stays until
 * CloseWindow destroys it.
 */
using UnityEngine;


/// <summary>
/// 確認窗生成器，掛在UI_SetupConfirmWindow預制對象上
/// </summary>
public class UI_SetupConfirmWindow : MonoBehaviour
{
    /// <summary>
    /// Receives true from OnClickYes and false from OnClickNo.
    /// </summary>
    public delegate void OnDecideHandler(bool select);

    /// <summary>
    /// Set only by the string overload of SetupCheckActionMessage and cleared after a click; the
    /// enum overload leaves it unchanged.
    /// </summary>
    private OnDecideHandler m_OnDecide;


    //-----------------------------------
    //  檔位的面板                     
	public GameObject windowsPanel;
	public GameObject stringPanel;
    public GameObject lessItemPanel;
	/// <summary>
	/// Holds the text last chosen by the enum-based setups; a type with no matching case keeps the
	/// earlier value, which then goes to the label.
	/// </summary>
	public string messageString;
    
    public UILabel simpleLabel;
    public UILabel label;

    //少道具彈窗
    public UILabel lessItemNote;
    public UISprite lessItemIcon;

    //圖片連接器
	public GameObject confirmButton;    //確認按鈕
	public GameObject checkButton;      //確認選項圖片
	public GameObject checkOk;          //正向動作的UltraTool圖片
	public GameObject checkCancel;      //反向動作的UltraTool圖片

    #region Life_Cycle


	// Use this for initialization
	void Start ()
    {
        // Keeps the window alive across scene loads, so CloseWindow is what removes it.
        DontDestroyOnLoad(this);
	}

    // Called when the object is enabled
    void OnEnable()
    {
        Debug.LogWarning("Enable Confirm");
    }
    #endregion

    //少道具彈窗
    public void SetupLessItemMessage(int itemID)
    {
        // Looks up the item to show its icon and CostItemNote; if the icon atlas can't be loaded
        // the sprite keeps its previous look, but the note is still set.
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(itemID);
        if(itemTmp != null)
        {
            UIAtlas ui = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
            if (ui != null)
            {
                lessItemIcon.atlas = ui;
                lessItemIcon.spriteName = itemTmp.IconSprite;
            }
            lessItemNote.text = itemTmp.CostItemNote;
        }
        else
        {
            // For an unknown item it falls back to the main window with a fixed system sentence,
            // and returns so the panel switch below doesn't hide that window.
            SetupConfirmMessage(SentenceManager.GetSystemSentence(1035));
            return;
        }

        // The panel switch comes last, so it happens only when the item was found.
        lessItemPanel.SetActive(true);
        windowsPanel.SetActive(false);
        stringPanel.SetActive(false);
    }

    public void SetupSimpleStringMessage(string message)
    {
        // Shows only the plain-string panel; the button state inside the main window is left as it
        // was.
        lessItemPanel.SetActive(false);
        windowsPanel.SetActive(false);
        stringPanel.SetActive(true);
        simpleLabel.text = message;
    }

    #region Public_Function

	/// <summary>
	/// 初始化確認消息視窗
	/// </summary>
	/// <param name="text">提示的文本信息</param>
	public void SetupConfirmMessage(string text)
	{
        // Confirm mode: main window with the single confirm button, check buttons hidden.
        lessItemPanel.SetActive(false);
		stringPanel.SetActive(false);
		windowsPanel.SetActive(true);

		confirmButton.SetActive (true);
		checkButton.SetActive (false);

		label.text = text;
	}
	
	/// <summary>
	/// Picks a system sentence by type and, for some types, attaches an UltraTool to confirmButton;
	/// the text goes to messageString first and then to the label at the end.
	/// </summary>
	public void SetupConfirmMessage(ConfirmWindowType  type)
	{
        lessItemPanel.SetActive(false);
		stringPanel.SetActive(false);
		windowsPanel.SetActive(true);
		
		confirmButton.SetActive (true);
		checkButton.SetActive (false);
		
		switch (type)
		{
		case ConfirmWindowType.InputNameLimit:																				//要求的字數未達成
			messageString = SentenceManager.GetSystemSentence(1001);
			break;
		case ConfirmWindowType.InputNameNull:																					//字串為空
			messageString = SentenceManager.GetSystemSentence(1002);
			break;
		case ConfirmWindowType.InputNameIsNPC:																					//NPC同名
			messageString = SentenceManager.GetSystemSentence(1003);
			break;
		case ConfirmWindowType.InputNameIllegal:																					//有屏蔽字串
			messageString = SentenceManager.GetSystemSentence(1004);
			break;
		case ConfirmWindowType.InputNameExist:																					//角色重複
			messageString = SentenceManager.GetSystemSentence(1005);
			break;
		case ConfirmWindowType.ClothesLevelLimit:																				//等級未達成養成要求
			messageString = SentenceManager.GetSystemSentence(1021);
			break;
		case ConfirmWindowType.Strengthen_UnableStrengthen:																		//不能再升级了
			messageString = SentenceManager.GetSystemSentence(1022);
			break;
		case ConfirmWindowType.Strengthen_PleaseSelect:																			//请选择强化物
			messageString = SentenceManager.GetSystemSentence(1023);
			break;
		case ConfirmWindowType.RoleStatus_TalentUp:																				//確定重置才華
			messageString = SentenceManager.GetSystemSentence(1041);
			break;
		case ConfirmWindowType.RoleStatus_TalentResetFail:																		//沒有重置機會了
            messageString = SentenceManager.GetSystemSentence(1042);
			break;
		case ConfirmWindowType.RoleStatus_TalentResetFail_Diamond:																//鑽石不足
			messageString = SentenceManager.GetSystemSentence(1043);
			break;
		case ConfirmWindowType.RoleStatus_SavvyUpFail:																			//能力不足
			messageString = SentenceManager.GetSystemSentence(1044);
			break;
		case ConfirmWindowType.RoleStatus_SavvyUpFail_Diamond:																	//鑽石不足
			messageString = SentenceManager.GetSystemSentence(1045);
			break;
		case ConfirmWindowType.RoleStatus_SavvyUpFail_Full:																		//滿級了
			messageString = SentenceManager.GetSystemSentence(1046);
			break;
		case ConfirmWindowType.RenewNotice_Breach:																				//打破限制
			messageString = SentenceManager.GetSystemSentence(1061);
			break;
		case ConfirmWindowType.RunNoticeResult_LackOfAP:																		//行动力不足
            messageString = SentenceManager.GetSystemSentence(1062);
			break;
		case ConfirmWindowType.RunNoticeResult_LackOfDiamond:																	//鑽石不足
			messageString = SentenceManager.GetSystemSentence(1063);
			break;
		case ConfirmWindowType.RunNoticeResult_ClearanceLock:																	//限制条件不足
			messageString = SentenceManager.GetSystemSentence(1064);
			break;
		case ConfirmWindowType.SetNoticeResult_Success:																		//工作开始进行
			messageString = SentenceManager.GetSystemSentence(1065);
			break;
		case ConfirmWindowType.SetNoticeResult_LessCondition:																	//不满足工作出现条件
			messageString = SentenceManager.GetSystemSentence(1066);
			break;
		case ConfirmWindowType.RunNoticeResult_LackOfMoney:																	//資金不足
            messageString = SentenceManager.GetSystemSentence(1067);
			break;
		case ConfirmWindowType.RenewNotice_NotFind:																				//沒有此工作
            messageString = SentenceManager.GetSystemSentence(1068);
			break;
		case ConfirmWindowType.RunNoticeResult_HourTimeOver:																	//不在工作時間
            messageString = SentenceManager.GetSystemSentence(1070);
			break;
		case ConfirmWindowType.Social_DiffWorld:																				//是否離開此分流
            messageString = SentenceManager.GetSystemSentence(1081);
			break;
		case ConfirmWindowType.Social_AddSuccess:																				//成功加入
            messageString = SentenceManager.GetSystemSentence(1082);
			break;
		case ConfirmWindowType.Social_RejcetSuccess:																			//成功拒絕
            messageString = SentenceManager.GetSystemSentence(1083);
			break;
		case ConfirmWindowType.Reward_ClothesFull:																				//倉庫已滿
            messageString = SentenceManager.GetSystemSentence(1101);
			break;
		case ConfirmWindowType.Reward_MoneyFull:																				//資金已滿
            messageString = SentenceManager.GetSystemSentence(1102);
			break;
		case ConfirmWindowType.Reward_DiamondFull:																				//鑽石已滿
            messageString = SentenceManager.GetSystemSentence(1103);
			break;
		case ConfirmWindowType.Reward_ItemFull:																				//道具欄已滿
            messageString = SentenceManager.GetSystemSentence(1104);
			break;
		case ConfirmWindowType.Reward_HaveNot:																					//未達領取條件
            messageString = SentenceManager.GetSystemSentence(1105);
			break;
		case ConfirmWindowType.Reward_Already:																					//已領取
            messageString = SentenceManager.GetSystemSentence(1106);
			break;
		case ConfirmWindowType.Incident_OfflineMsgOverTime:																	//離線時間超過
            messageString = SentenceManager.GetSystemSentence(1121);
			break;
		case ConfirmWindowType.Fans_LevelShortage:																				//前置任务或者等级不满足
            messageString = SentenceManager.GetSystemSentence(1141);
			break;
		case ConfirmWindowType.Fans_PopularityShortage:																		//人气不足
            messageString = SentenceManager.GetSystemSentence(1142);
			break;
		case ConfirmWindowType.Fans_QuotaShortage:																				//额度不足
            messageString = SentenceManager.GetSystemSentence(1143);
			break;
		case ConfirmWindowType.FansEvent_ItemShortage:																			//道具不足（粉丝事件）
			messageString = SentenceManager.GetSystemSentence(1144);
			break;
		case ConfirmWindowType.FansEvent_Promised:																				//已经接收的约定（粉丝事件）
			messageString = SentenceManager.GetSystemSentence(1145);
			break;
		case ConfirmWindowType.Masters_DiamondShortage:																		//钻石不足
            messageString = SentenceManager.GetSystemSentence(1161);
			break;
		case ConfirmWindowType.Masters_BuyCanvassing_MoneyShortage:																//招揽资金不足
			messageString = SentenceManager.GetSystemSentence(1162);
			break;
		case ConfirmWindowType.Masters_BuyCanvassing_DiamondShortage:															//招揽钻石不足
			messageString = SentenceManager.GetSystemSentence(1163);
            break;
        case ConfirmWindowType.Masters_TimeOut:                                                                                 //粉丝対象時間過了
            messageString = SentenceManager.GetSystemSentence(1164);
            break;
		case ConfirmWindowType.Explore_ExploreFail_AP:																			//行动力不足
            messageString = SentenceManager.GetSystemSentence(1181);
			break;
		case ConfirmWindowType.Explore_ExploreFail_Level:																		//梦想达成等级不足
            messageString = SentenceManager.GetSystemSentence(1182);
			break;
		case ConfirmWindowType.Gifting_FavorabilityFull:																		//已达最大友好度
            messageString = SentenceManager.GetSystemSentence(1201);
			break;
		case ConfirmWindowType.Gifting_NotSelect:																				//未选择道具
            messageString = SentenceManager.GetSystemSentence(1202);
			break;
		case ConfirmWindowType.BuyStoreItem_LackOfDiamond:																		//购买道具，钻石不足
			messageString = SentenceManager.GetSystemSentence(1221);
			break;
		case ConfirmWindowType.CloseUpActive:																					//自拍激活提示(Ipad)
            {
                // The format argument is the name of the close-up currently held by closeUpSystem,
                // looked up in CloseUpDB.
                string curStageName = GameDataDB.CloseUpDB.GetData(SWDApplication.instance.closeUpSystem.CloseUpGUID).Name;
                messageString = string.Format(SentenceManager.GetSystemSentence(1122), curStageName);
                // Each such case adds a new UltraTool component to confirmButton, configured with
                // the action it carries.
                UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.ActiveCloseUp, 0);
            }
			break;
		case ConfirmWindowType.ReCaptureCloseup:																				//重取自拍
            {
                messageString = SentenceManager.GetSystemSentence(1123);
                UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.ReCaptureCloseUp);
            }
			break;
		case ConfirmWindowType.ReconnectGameServer:																			//重新连线
            {
                messageString = SentenceManager.GetSystemSentence(1241);
				// This type changes input state as well as text, by calling GameObjectEnableTouch
				// before the button is set up.
				SWDApplication.instance.GameObjectEnableTouch();
				UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.ReconnectGameServer);
            }
			break;
		case ConfirmWindowType.Activity_TimeOut:																				//活動已經結束
            messageString = SentenceManager.GetSystemSentence(1261);
			break;
		case ConfirmWindowType.WorkHelp_AlreadyHelprd:																			//已协助
            messageString = SentenceManager.GetSystemSentence(1069);
			break;
		case ConfirmWindowType.NetworkError:																					//網路異常
            {
                messageString = SentenceManager.GetSystemSentence(1006);
                // A null or empty sentence becomes "", so the label is given an empty string
                // rather than null.
                if (string.IsNullOrEmpty(messageString))
                    messageString = "";
                UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.CheckNetwork);
            }
			break;
		case ConfirmWindowType.Suit_NotYetCollected:																			//尚未收集齊全
            messageString = SentenceManager.GetSystemSentence(1281);
			break;
		case ConfirmWindowType.Suit_LevelLimit:																				//禮裝組合強化等級不足
            messageString = SentenceManager.GetSystemSentence(1282);
			break;
		case ConfirmWindowType.DrawingBox_TimeOver:																				//抽選時間已過
			messageString = SentenceManager.GetSystemSentence(1701);
			break;
		case ConfirmWindowType.DrawingBox_Zeor:
			messageString = SentenceManager.GetSystemSentence(1702);
			break;
        case ConfirmWindowType.ReloadBundlePath:
            {
                messageString = SentenceManager.GetSystemSentence(1124);
                if (string.IsNullOrEmpty(messageString))
                    messageString = "";
                UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.ReloadBundlePath);
            }
            break;
        case ConfirmWindowType.FullPatch:
            {
                messageString = SentenceManager.GetSystemSentence(1125);
                if (string.IsNullOrEmpty(messageString))
                    messageString = "";
                UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.FullPatch);
            }
            break;
		}
		// Runs for every type, including those with no case, which show the previous
		// messageString.
		label.text = messageString;
	}
	
	/// <summary>
	/// 初始化確認活動選擇视窗
	/// </summary>
	/// <param name="text">提示的文本信息</param>
    /// <param name="onDecide">選項回調</param>
    public void SetupCheckActionMessage(string text, OnDecideHandler onDecide)
    {
        // Stored before the panels change so that OnClickYes or OnClickNo can report the choice.
        m_OnDecide = onDecide;
        
        lessItemPanel.SetActive(false);
		stringPanel.SetActive(false);
		windowsPanel.SetActive(true);
		
		// Check mode: confirm button hidden, yes/no check buttons shown.
		confirmButton.SetActive (false);
		checkButton.SetActive (true);
		
		label.text = text;
    }
    
    public void OnClickYes()
    {
        // The callback is cleared after firing, so repeated clicks call it at most once.
        if (m_OnDecide!= null) m_OnDecide(true);

        m_OnDecide = null;
    }
    
    public void OnClickNo()
    {
        // Same single-shot rule as OnClickYes, reporting false.
        if (m_OnDecide != null) m_OnDecide(false);
        
        m_OnDecide = null;
    }

    /// <summary>
    /// Check mode with a preset action: the text depends on type and parameter, and most cases add
    /// an UltraTool to checkOk carrying the UltraType and parameter. It does not touch m_OnDecide.
    /// </summary>
    public void SetupCheckActionMessage(CheckWindowType type, int parameter)
	{
        lessItemPanel.SetActive(false);
		stringPanel.SetActive(false);
		windowsPanel.SetActive(true);
		
		confirmButton.SetActive (false);
		checkButton.SetActive (true);
		
		switch (type)
		{
		case CheckWindowType.LIftBreach:																						//解除限制
		{
			S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(parameter);
			if (noticeTmp != null)
			{
				// The diamond cost comes from the notice row; if the row is missing, a fallback
				// sentence is shown but the UltraTool is still attached with the same parameter.
				messageString = string.Format(SentenceManager.GetSystemSentence(10018), noticeTmp.BreachDiamond);
			}
			else
			{
				messageString = SentenceManager.GetSystemSentence(10019);
			}
			
			UltraTool ultratool = checkOk.AddComponent<UltraTool>();
			ultratool.SetVarValue(UltraType.LiftBreach, parameter);
            
            break;
		}
		case CheckWindowType.TerminateBreach:																					//中止工作
            {
                S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(parameter);
                if (noticeTmp != null)
                {
                    // The refund is three fifths of the wage using integer division: Wage 1000
                    // gives 600, and Wage 7 gives 21 / 5 = 4.
                    int giveBack = noticeTmp.Wage * 3 / 5;
                    messageString = string.Format(SentenceManager.GetSystemSentence(10020), giveBack);
                }
                else
                {
                    messageString = SentenceManager.GetSystemSentence(10021);
                }

                UltraTool ultratool = checkOk.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.TerminateBreach, parameter);
            }

			break;
		case CheckWindowType.AcceptMagazinePhoto:
			{
				//雜誌詢問窗口
				messageString = SentenceManager.GetSystemSentence(5204);

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.AcceptPhoto, parameter);
			}
			break;
		case CheckWindowType.UploadToFacebook:
			{
				messageString = SentenceManager.GetSystemSentence(5205);

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.ShareToFB, parameter);
			}
			break;
		case CheckWindowType.ApplicationQuit:
			{
                messageString = SentenceManager.GetSystemSentence(1012);
                if (string.IsNullOrEmpty(messageString))
                    messageString = "";
                UltraTool ultratool = checkOk.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.CheckQuitGame);
			}
			break;
		case CheckWindowType.UnlockCGStory:
			{
				S_CGMemories_Tmp data = GameDataDB.CGMemoriesDB.GetData(parameter);
				// Reads the diamond price from the CG memories row, and the UltraTool gets that
				// row's GUID rather than parameter itself.
				messageString = string.Format(SentenceManager.GetSystemSentence(14101), data.UnlockDiamond.ToString());
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.UnLockCGStory, data.GetGUID());
			}
			break;

		case CheckWindowType.ExtendNotice_UseItem:
			{
				messageString = SentenceManager.GetSystemSentence(10110);

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.ExtendNotice_Item, parameter);
			}
			break;

		case CheckWindowType.ExtendNotice_UseDiamond:
			{
				S_Notice_Tmp data = GameDataDB.NoticeDB.GetData(parameter);
				// The cost shown comes from the notice row's GetExtendCostDiamond.
				messageString = string.Format(SentenceManager.GetSystemSentence(10111), data.GetExtendCostDiamond().ToString());
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.ExtendNotice_Diamond, parameter);
			}
			break;
		case CheckWindowType.ClearNoticeCountPerHour:
			{
				//使用道具彈窗
				if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(12))
				{
					messageString = SentenceManager.GetSystemSentence(10112);	
				}
				else
				{
					// Without item 12 in the player's item data, the window switches to the
					// missing-item panel for it and returns, so neither the label nor checkOk is
					// touched below.
					SetupLessItemMessage(12);
					return;
				}

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
			}
			break;

        case CheckWindowType.ResetArenaCoolDown:
            {
                S_ResetRule_Tmp resetRuleTmp = GameDataDB.ResetRuleDB.GetData(1);
                // Reset rule 1 gives the price for the count in parameter, and parameter is also
                // passed as the second format argument.
                messageString = string.Format(SentenceManager.GetSystemSentence(16067), resetRuleTmp.GetResetPrice(parameter), parameter);

                UltraTool ultratool = checkOk.AddComponent<UltraTool>();
                ultratool.SetVarValue(UltraType.ResetArenaCoolDown, parameter);
            }
            break;

		case CheckWindowType.TakeNotice_Item:
			{
				messageString = SentenceManager.GetSystemSentence(10112);

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.TakeNotice_Item, parameter);
			}
			break;
		case CheckWindowType.TakeNotice_Diamond:
			{
				S_ResetRule_Tmp resetRuleTmp = GameDataDB.ResetRuleDB.GetData(5);
				// Reset rule 5 prices the next reset from the player's iResetTakeNoticeCount, and
				// that count is shown next to the price.
				int rate = resetRuleTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iResetTakeNoticeCount);
				messageString = string.Format(SentenceManager.GetSystemSentence(10113), rate, 
				                              SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iResetTakeNoticeCount);
			
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.TakeNotice_Diamond, parameter);
			}
			break;
		case CheckWindowType.RefreshNoticeList:
			{
				//更換刷新表
				S_CompanyData companyData = SWDApplication.instance.noticeSystem.GetCompanyData();
				// Without company data it returns with the label unchanged, although the panels
				// and buttons have already been switched.
				if(companyData == null)	return;
				
				// The area name stays empty if the selected company or its scene can't be found.
				string areaName = "";
				S_Company_Tmp companyTmp = GameDataDB.CompanyDB.GetData(SWDApplication.instance.tempDataSystem.selectedCompany);
				if(companyTmp != null)
				{
					S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(companyTmp.SceneGUID);
					if(sceneTmp != null)
					{
						areaName = sceneTmp.Name;
					}
				}
                
				int defineValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_45);	//刷新上限
				// A positive value caps iResetCount. For example, with cap 3 and count 3 it shows
				// string-table entry 111706 and returns with no UltraTool; with count 1 it formats
				// cost, area, 1 and 3. A value of 0 or less uses the sentence without a cap.
				if(defineValue > 0)
				{
					if(companyData.iResetCount >= defineValue)
					{
						//次數已經用光, 跳警告訊息
						label.text = string.Format(GameDataDB.StringTablePacketDB.GetData(111706).Name);
						return;
					}
					else
					{
						messageString = string.Format(SentenceManager.GetSystemSentence(10210), 
						                              SWDApplication.instance.tempDataSystem.refreshNoticeListCostDiamond,
						                              areaName, companyData.iResetCount, defineValue);
					}
				}
				else
				{
					//有可能在stage.byte配錯
					messageString = string.Format(SentenceManager.GetSystemSentence(10137), 
					                              SWDApplication.instance.tempDataSystem.refreshNoticeListCostDiamond,
					                              areaName, companyData.iResetCount);
				}

				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.RefreshNoticeList, parameter);
			}
			break;
		case CheckWindowType.JoinStarAgency:
			{
				messageString = string.Format(SentenceManager.GetSystemSentence(1284), GameDataDB.StarAgencyDB.GetData(parameter).Name);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.JoinStarAgency, parameter);
			}
			break;
		case CheckWindowType.LiftJoinStarAgency:
			{
				messageString = string.Format(SentenceManager.GetSystemSentence(1285), parameter);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.LiftJoinStarAgency, parameter);
			}
			break;
		case CheckWindowType.InvestStarAgency:
			{
				S_StarAgencyInvest_Tmp StarAgencyInvestTmp = GameDataDB.StarAgencyInvestDB.GetData(parameter);
				// Built by concatenation, with no separators: the sentence, then the item count,
				// then the item's name from ItemDB.
				messageString = SentenceManager.GetSystemSentence(25008) + StarAgencyInvestTmp.CostItemCount.ToString() + 
					GameDataDB.ItemDB.GetData(StarAgencyInvestTmp.CostItemGUID).Name;
					
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.InvestStarAgency, parameter);
			}
			break;
		case CheckWindowType.DateRejected:
			{
				messageString = string.Format(SentenceManager.GetSystemSentence(20028), parameter);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.DateRejected, parameter);
			}
			break;
		case CheckWindowType.UnlockOutfitStorage:
			{
				messageString = string.Format(SentenceManager.GetSystemSentence(4643), parameter);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.UnlockOutfitStorage, parameter);
			}
			break;
		case CheckWindowType.UnlockWearStorage:
			{
				// Same sentence as UnlockOutfitStorage; only the UltraType differs.
				messageString = string.Format(SentenceManager.GetSystemSentence(4643), parameter);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.UnlockWearStorage, parameter);
			}
			break;
		case CheckWindowType.SaveOutfitStorage:
			{
				// The number shown comes from define value 2301, not from parameter, which only
				// goes to the UltraTool.
				messageString = string.Format(SentenceManager.GetSystemSentence(4644), GameDataDB.DefineValueIntDB.GetData(2301).ValueInt);
				
				UltraTool ultratool = checkOk.AddComponent<UltraTool>();
				ultratool.SetVarValue(UltraType.SaveOutfitStorage, parameter);
			}
			break;
		}
		// Reached by every case that does not return early.
		label.text = messageString;
	}
	#endregion

    /// <summary>
    /// 重启
    /// </summary>
    public void SetButtonToRestartApp()
    {
        // Adds a restart action to confirmButton, which is visible only after a confirm-mode
        // setup.
        UltraTool ultratool = confirmButton.AddComponent<UltraTool>();
        ultratool.SetVarValue(UltraType.RestartApp);
    }

	/// <summary>
	/// 關閉視窗
	/// </summary>
	public void CloseWindow()
	{
		// Destroys the whole GameObject; because of DontDestroyOnLoad, nothing else removes it on
		// a scene change.
		DestroyObject (this.gameObject);
	}
}
