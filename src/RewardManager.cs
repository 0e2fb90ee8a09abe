/*
 * Builds and drives the reward box list: each rebuild destroys the old clones and creates one
 * RewardBox per entry in the player's sRewardData, with name, icon and count taken from the game
 * data tables. Boxes report clicks back through events. OnCollect checks caps and sends a
 * single-collect request. The reward system later passes the confirmed serial to
 * SetRewardStateGotLast or SetRewardStateDeletLast, which marks or removes that box. The got flag
 * links these steps: a confirmation sets it, and only then does the next open rebuild the list,
 * while operable gates collect actions between opening and closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
////////////////////////////////////////
/// <summary>
/// 禮物箱系統UI管理
/// </summary>
public class RewardManager : MonoBehaviour
{
    /// <summary>
    /// Used only as the denominator of the count label, so 37 rewards show as "37/100".
    /// </summary>
    const int MAX_COUNT = 100;//最大上限

    [SerializeField]
    private RewardSerialCodePage m_SerialCodePage;
    [SerializeField]
    UIScrollView uiScrVi;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    UILabel uiLabRewardCount;
    [SerializeField]
    private GameObject rewardBoxGo;
    [SerializeField]
    private GameObject serialRewardBtn;
    [SerializeField]
    private GameObject serialRewardPanel;

    ////////////////////////////////////////
    [SerializeField]
    UI_FunctionButtonEvent uiFBE;

    /// <summary>
    /// Boxes in display order; a box's id equals its position here, which OnCollect relies on when
    /// indexing.
    /// </summary>
    List<RewardBox> allRewardBoxs;
    [HideInInspector]
    public bool got = true;
    /// <summary>
    /// Set on open and cleared on return or when the daily log opens; OnCollect and OnAllGet do
    /// nothing while it is false.
    /// </summary>
    bool operable;
    /// <summary>
    /// Id of the box last clicked in OnCollect, recorded even when the request is held back; the
    /// confirmation handlers check this box before scanning the list.
    /// </summary>
    int lastChoosed;

    [SerializeField]
    private GameObject switchGo;
    [SerializeField]
    private UILabel uiLabCount;
    [SerializeField]
    private DailyLodUIManager dailyLogUI;

    //////////////////////////////////////////
    void Awake()
    {
        // A switch value of 0 hides the serial-code reward button; any other value shows it.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_1) == 0)
        {
            serialRewardBtn.SetActive(false);
        }
        else
        {
            serialRewardBtn.SetActive(true);
        }

        allRewardBoxs = new List<RewardBox>();
        SetRewardCount();
        // Hands this instance to the reward system only after the list exists.
        SWDApplication.instance.rewardSystem.SetUIManager(this);
    }

    void OnEnable()
    {
        // Refreshes the count label on every enable, not only on the first Awake.
        SetRewardCount();
    }
    ////////////////////////////////////////
    //刪除所有禮物箱
    void DeleteRewardBoxs()
    {
        if (allRewardBoxs == null) return;
        for (int i = 0; i < allRewardBoxs.Count; i++)
        {
            Destroy(allRewardBoxs[i].gameObject);
        }
        // Replaces the list rather than clearing it, so the next CreateRewardBoxs starts from an
        // empty one.
        allRewardBoxs = new List<RewardBox>();
    }
    ////////////////////////////////////////
    //新增所有禮物箱
    void CreateRewardBoxs()
    {
        // The template is cloned for every box, so without it nothing can be built.
        if (rewardBoxGo == null)
        {
            SWDApplication.UniWarningDebug("Error:未設置禮物箱參照!");
            return;
        }

        List<S_RewardData> rDatas = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRewardData;
        SetUncollectedCount();
        ButtonSwitch(true);

        // Walks the data from last to first so the last entry is shown first; with 3 entries,
        // i=2,1,0 gives id 0,1,2, while index keeps the data positions 2,1,0.
        for (int i = rDatas.Count - 1; i >= 0; i--)
        {
            GameObject obj = Instantiate(rewardBoxGo) as GameObject;
            // Clones are parented beside the template so they land under the same grid; scale is
            // reset because reparenting can change local scale.
            obj.transform.parent = rewardBoxGo.transform.parent;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            RewardBox rb = obj.GetComponent<RewardBox>();
            // A clone without RewardBox stops the whole build; boxes made so far stay in the list
            // and no reposition is started.
            if (rb == null)
            {
                return;
            }
            /////////////////////////
            //備著資料
            rb.id = rDatas.Count - 1 - i;
            // Int64.Parse throws on a serial string that is not a valid integer.
            rb.ui64Serial = Int64.Parse(rDatas[i].ui64Serial);
            rb.index = i;
            // Each box reports collect clicks to OnCollect and serial-page requests to
            // OpenRewardSerial.
            rb.rewardEvent += new RewardBox.HandleRewardEvent(OnCollect);
            rb.m_OpenRewardSerial += new RewardBox.HandleOpenRewardSerialEvent(OpenRewardSerial);
            rb.SetRewardData(rDatas[i]);

            /////////////////////////
            // 顯示設定
            string rewardName = string.Empty;
            string rewardIocnSprite = string.Empty;
            switch (rDatas[i].emItemType)
            {
                case ENUM_RewardItemType.ENUM_RewardItemType_Clothes:
                    S_Clothes_Tmp sData = GameDataDB.ClothesDB.GetData(rDatas[i].iItemGUID);
                    if (sData != null)
                    {
                        UIAtlas atlas = ResourceManager.Instance.GetUI(sData.IconAtlas);
                        if (atlas != null)
                        {
                            //尋找範圍
                            BetterList<string> spriteStrList = atlas.GetListOfSprites();
                            // Takes the first sprite whose name contains IconPath; with no match
                            // or no atlas the sprite name stays empty and the icon is still set.
                            for (int k = 0; k < spriteStrList.size; k++)
                            {
                                if (spriteStrList[k].Contains(sData.IconPath))
                                {
                                    rewardIocnSprite = spriteStrList[k];
                                    break;
                                }
                            }
                        }//if (atlas != null)
                        rb.SetRewardIcon(atlas, rewardIocnSprite);
                        rewardName = sData.Name;
                    }//if (sData != null)

                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Money:
                        // Currency and AP rewards use a fixed sprite name and a localized system
                        // sentence as the name.
                        rewardName = SentenceManager.GetSystemSentence((int)SystemSentenceTable.Common_Money);                    
                        rewardIocnSprite = "Title_Money";
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Diamond:
                        rewardName = SentenceManager.GetSystemSentence((int)SystemSentenceTable.Common_Gem);
                        rewardIocnSprite = "Title_Gem";
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_AP:
                        rewardName = SentenceManager.GetSystemSentence((int)SystemSentenceTable.Common_Action);
                        rewardIocnSprite = "Title_Action";
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Exp:
                    // GUIDs from Acting up to, but not including, Max are savvy experience. Max
                    // itself is guild experience. Any other GUID leaves the name empty.
                    if (rDatas[i].iItemGUID >= (int)ENUM_SavvyType.ENUM_SavvyType_Acting && rDatas[i].iItemGUID < (int)ENUM_SavvyType.ENUM_SavvyType_Max)
                    {
                        rewardName = S_Savvy.GetSavvyWord((ENUM_SavvyType)rDatas[i].iItemGUID)
                            + SentenceManager.GetSystemSentence((int)SystemSentenceTable.Common_Exp);
                    }
                        // 公會
                    else if (rDatas[i].iItemGUID == (int)ENUM_SavvyType.ENUM_SavvyType_Max)
                    {
                        rewardName = SentenceManager.GetSystemSentence((int)SystemSentenceTable.CommonGuildExp);
                    }
                    // The sprite name is built from the GUID whichever branch chose the name, so
                    // GUID 3 gives "Title_Exp_3".
                    rewardIocnSprite = "Title_Exp_" + rDatas[i].iItemGUID;
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Item:
                    // An unknown item GUID leaves both name and sprite empty.
                    S_Item_Tmp rewardItemData = GameDataDB.ItemDB.GetData(rDatas[i].iItemGUID);
                    if (rewardItemData != null)
                    {
                        rewardName = rewardItemData.Name;
                        // Icon
                        UIAtlas uiAtlas = ResourceManager.Instance.GetUI(rewardItemData.IconAtlas);
                        rewardIocnSprite = rewardItemData.IconSprite;
                        rb.SetRewardIcon(uiAtlas, rewardIocnSprite);
                    }
                    break;
            }
            // Runs for every type after the switch, so clothes and items get both the atlas
            // overload and this sprite-name-only one.
            rb.SetRewardIcon(rewardIocnSprite);

            switch (rDatas[i].emItemType)
            {
                case ENUM_RewardItemType.ENUM_RewardItemType_Clothes:
                    // Clothes show only a name; every other type also shows iItemCount.
                    rb.SetRewardNameCount(rewardName);
                    break;
                default:
                    rb.SetRewardNameCount(rewardName, rDatas[i].iItemCount);
                    break;
            }

            rb.SetRewardRemark(rDatas[i].strName);

            // 狀態
            rb.emItemType = rDatas[i].emItemType;
            rb.itemCount = rDatas[i].iItemCount;
            rb.itemGUID = rDatas[i].iItemGUID;

            // New boxes get false here; the confirmation handlers make the same call with true.
            rb.SetRewardState(false);

            rb.SetIsRewardOrMail();
            allRewardBoxs.Add(rb);
        }//for (int i = rDatas.Count - 1; i >= 0; i--)

        //重新定義物件位置
        SWDApplication.instance.StartCoroutine(YieldRePosition());
    }
    ////////////////////////////////////////
    //重新定義物件位置
    IEnumerator YieldRePosition()
    {
        // Waits one frame so the new clones are in place before the grid repositions. It runs on
        // SWDApplication.instance, so disabling this object during that frame does not stop it.
        yield return 0;
        if(uiGrid != null) 
            uiGrid.Reposition();
        if (uiScrVi != null)
            uiScrVi.ResetPosition();
    }
    ////////////////////////////////////////
    //開關禮物箱
    public void OnClick()
    {
        // A non-zero role reward count that differs from the local sRewardData count triggers a
        // sync instead of opening. For example, 5 against 3 syncs, while 0 or 3 against 3 opens
        // directly.
        if (SWDApplication.instance.roleSystem.GetRole_RewardDataCount() > 0 &&
            SWDApplication.instance.roleSystem.GetRole_RewardDataCount() != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRewardData.Count)
        {
            // json 禮物同步
            JsonSlot_Reward.OpenRewardUI();
        }
        else
        {
            OpenRewardTable();
        }
    }

    public void OpenRewardTable()
    {
        // Runs the function-button handler before the list is built.
        uiFBE.OnClick();
        OnOpenTable();

    }

    ////////////////////////////////////////
    //開啟禮物箱
    void OnOpenTable()
    {
        // Set even when no rebuild happens, so reopening with got false keeps the existing boxes
        // usable.
        operable = true;
		if (!got)
			return;
		
        // 刪除掉原先的子物件
        DeleteRewardBoxs();        
        // Deleting first keeps old and new clones from sitting together in the grid.
        CreateRewardBoxs();
        // Later opens reuse these boxes until a collect or delete is confirmed.
        got = false;
    }
    ////////////////////////////////////////
    //關閉禮物箱
    public void OnClickReturn()
    {
        // The delayed callback starts before the operable check, so it runs even when the table
        // was already closed.
        SWDApplication.instance.StartCoroutine(CheckShowMastersAD());       

        if (!operable)
        {
            return;
        }
        operable = false;
    }
    /// 0.2秒後才出現大師的廣告
    private IEnumerator CheckShowMastersAD()
    {
        yield return new WaitForSeconds(0.21f);

        // WaitForSeconds counts scaled time; the callback receives null as its argument.
        if (SWDApplication.instance.rewardSystem.onMessageFinished != null)
            SWDApplication.instance.rewardSystem.onMessageFinished(null);
    }

    //////////////////////////////////////////
    //領取全部
    public void OnAllGet()
    {
        if (!operable)//如果目前不能操作
        {
            return;
        }
        if (allRewardBoxs == null)//沒有取到禮物箱
        {
            return;
        }
        if (allRewardBoxs.Count <= 0)//沒有禮物箱
        {
            return;
        }
        if (!HasAnyUncollected())//沒有任何未領取的禮物
        {
            // Collect-all is sent only while at least one box is uncollected; otherwise the
            // nothing-to-collect window shows.
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Reward_HaveNot);
            return;
        }
        //////////////////////////////////////////
        //送領取所有禮物封包
        JsonSlot_Reward.ReceiveReward(0);

    }
    //是否有任何未領取的禮物
    bool HasAnyUncollected()
    {
        bool iVal = false;
        // Stops at the first uncollected box; the result is false only when every box is
        // collected.
        for (int i = 0; i < allRewardBoxs.Count; i++)
        {
            if (!allRewardBoxs[i].collected)
            {
                iVal = true;
                break;
            }
        }
        return iVal;
    }
    ////////////////////////////////////////
    //領取單個禮物
    void OnCollect(RewardBox rb)
    {
        // bOn is always true, so the else branch runs whenever the box is already collected.
        bool bOn = true;
        if (!operable)//不可操作
        {
            return;
        }
        if (rb == null)//沒有物件
        {
            return;
        }

        if (rb.collected == false)//沒開啟
        {
            bool canOpenBox = false;

            if (rb.id >= allRewardBoxs.Count)
            {
                return;
            }

            // For boxes built in CreateRewardBoxs, this lookup by id returns rb itself.
            RewardBox rewardBox = allRewardBoxs[rb.id];

            switch (rewardBox.emItemType)
            {
                case ENUM_RewardItemType.ENUM_RewardItemType_Clothes:
                    // canOpenBox true means a cap would be exceeded: the warning window shows and
                    // no request is sent. Clothes are blocked when one more would pass the
                    // maximum, such as 50 owned with a maximum of 50.
                    if (SWDApplication.instance.roleSystem.GetClothesCounte() + 1 > SWDApplication.instance.roleSystem.GetMaxClothesCounte())
                    {
                        canOpenBox = true;
                        SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Reward_ClothesFull);
                    }
                    break;

                case ENUM_RewardItemType.ENUM_RewardItemType_Money:
                    // Adds the reward amount to the current total. For example, 9950 plus 100
                    // against a limit of 10000 gives 10050 and is blocked, while a total equal to
                    // the limit is allowed.
                    if (SWDApplication.instance.roleSystem.GetRole_Money() + rewardBox.itemCount > SentenceManager.GetDefineValueInt((int)DefineSentenceTable.MoneyLimit))
                    {
                        canOpenBox = true;
                        SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Reward_MoneyFull);
                    }
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Diamond:
                    if (SWDApplication.instance.roleSystem.GetRole_Diamond() + rewardBox.itemCount > SentenceManager.GetDefineValueInt((int)DefineSentenceTable.GemLimit))
                    {
                        canOpenBox = true;
                        SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Reward_DiamondFull);
                    }
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_AP:

                    //能量不設限
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Exp:

                    //能力經驗不設限
                    SWDApplication.UniWarningDebug("目前不設限！");
                    break;
                case ENUM_RewardItemType.ENUM_RewardItemType_Item:

                    //物品無限制
                    break;
            }

            // Recorded even when blocked, so the next confirmation checks this box first.
            lastChoosed = rb.id;

            //送領取單一禮物封包
            if (!canOpenBox)
                JsonSlot_Reward.ReceiveReward(rb.ui64Serial);
        }//if (rb.collected == false)//沒開啟
        else if (rb.collected == bOn)//Collect按鈕灰色時(或被拿過)!!
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Reward_Already);
        }//end if
    }
    ////////////////////////////////////////
    //設定已領取
    public void SetRewardStateGotLast(System.Int64 ui64Serial)
    {
        if (allRewardBoxs == null)
        {
            return;
        }
        // An out-of-range lastChoosed returns before any scan, so no box is marked.
        if (lastChoosed >= allRewardBoxs.Count)
        {
            return;
        }////////////////////////////////

        // This is the fast path for the box just clicked; otherwise a linear scan marks the first
        // box with that serial. With no match, got stays unchanged, but the labels and serial page
        // are still refreshed.
        if (ui64Serial == allRewardBoxs[lastChoosed].ui64Serial)
        {
            allRewardBoxs[lastChoosed].SetRewardState(true);
            got = true;
        }
        else
        {
            for (int i = 0; i < allRewardBoxs.Count; i++)
            {
                if (ui64Serial == allRewardBoxs[i].ui64Serial)
                {
                    allRewardBoxs[i].SetRewardState(true);
                    got = true;
                    break;
                }
            }
        }
        SetUncollectedCount();

        SetRewardButton();
    }

    private void SetRewardButton()
    {
        // Touches the serial-code page only while it is open.
        if (m_SerialCodePage.m_IsPageOpen)
        {
            m_SerialCodePage.RewardIconSetting(false);
            m_SerialCodePage.GetRewardButtonSetting(false);
            m_SerialCodePage.SetGotSerialCodeReward();
        }
    }

    ////////////////////////////////////////
    //刪除禮物
    public void SetRewardStateDeletLast(System.Int64 ui64Serial)
    {
        if (allRewardBoxs == null)
        {
            return;
        }
        if (lastChoosed >= allRewardBoxs.Count)
        {
            return;
        }////////////////////////////////

        // Uses the same lookup as SetRewardStateGotLast, but the matching box is removed through
        // DeleteSerialCodeReward and the serial page is then closed.
        if (ui64Serial == allRewardBoxs[lastChoosed].ui64Serial)
        {
            allRewardBoxs[lastChoosed].DeleteSerialCodeReward();
            got = true;
        }
        else
        {
            for (int i = 0; i < allRewardBoxs.Count; i++)
            {
                if (ui64Serial == allRewardBoxs[i].ui64Serial)
                {
                    allRewardBoxs[i].DeleteSerialCodeReward();
                    got = true;
                    break;
                }
            }
        }
        SetUncollectedCount();

        CloseSerialCodeUI();
    }
    public void CloseSerialCodeUI()
    {
        // Skipped when no page is set or it is already closed.
        if (m_SerialCodePage != null && m_SerialCodePage.m_IsPageOpen)
            m_SerialCodePage.CloseUI();
    }

    public void OpenRewardSerial(RewardBox iBox)
    {
        // Receives the box from its m_OpenRewardSerial event.
        m_SerialCodePage.Initial(iBox);
    }
    ////////////////////////////////////////
    //設定箱子中有無禮物
    void ButtonSwitch(bool sw)
    {
        // Every call in this class passes true, so switchGo is only ever shown from here.
        if (switchGo != null)
        {
            switchGo.SetActive(sw);
        }
    }
    /////////////////////////////////////
    //設定未領取數量
    public void SetUncollectedCount()
    {
        // Counts the raw sRewardData entries rather than the built boxes, so the label changes
        // without a rebuild.
        int iVal = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRewardData.Count;
        if (uiLabRewardCount != null)
        {
            uiLabRewardCount.text = iVal + "/" + MAX_COUNT;
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:未設置禮物箱按鈕上的數量顯示介面參照!");
        }
        SetRewardCount();

    }
    /////////////////////////////////////
    //設定禮物數量
    void SetRewardCount()
    {
        // A missing label also skips ButtonSwitch, unlike YieldSetRewardCount, which still calls
        // it.
        if (uiLabCount == null)
        {
            return;
        }
        // Uses the role's reward data count, the value OnClick compares with sRewardData.Count, so
        // this label and uiLabRewardCount can differ.
        int count = SWDApplication.instance.roleSystem.GetRole_RewardDataCount();
        uiLabCount.text = count.ToString();
        ButtonSwitch(true);
    }
    public IEnumerator YieldSetRewardCount()
    {
        // Does the same update as SetRewardCount after a quarter-second delay, and has to be
        // started as a coroutine by its caller.
        yield return new WaitForSeconds(0.25f);

        int count = SWDApplication.instance.roleSystem.GetRole_RewardDataCount();
        if (uiLabCount != null)
        {
            uiLabCount.text = count.ToString();
        }
        ButtonSwitch(true);
    }

    /// <summary>
    /// 登入王禮物
    /// </summary>
    /// <param name="days"></param>
    /// <returns></returns>
    public static S_Reward_Tmp GetLoginRewardTmp(int days)
    {
        // The days value selects a login reward row, whose RewardGUID selects the reward row; a
        // miss at either step returns null.
        S_LoginReward_Tmp lt = GameDataDB.LoginRewardDB.GetData(days);
        if (lt == null)
            return null;

        S_Reward_Tmp rt = GameDataDB.RewardDB.GetData(lt.RewardGUID);

        if (rt == null)
            return null;
        return rt;
    }

    /// <summary>
    /// 開啟每日紀錄
    /// </summary>
    public void OnClickDailyLog()
    {        
        // Blocks collect actions at once; the daily log UI opens 0.21 s later with the reward
        // system's onMessageFinished as its callback.
        operable = false;
        SWDApplication.instance.StartCoroutine(OpenDailyLogUI());
    }

    private IEnumerator OpenDailyLogUI()
    {
        yield return new WaitForSeconds(0.21f);
        SWDApplication.instance.dailyLodSystem.OpenSystemUI(false, SWDApplication.instance.rewardSystem.onMessageFinished);
    }

    /// <summary>
    /// 開關序號獎勵面板
    /// </summary>
    /// <param name="enable"></param>
    public void SwitchSerialRewardPanel(bool enable)
    {
        // CloseRewardUI runs for both true and false, re-showing its reward box object and
        // triggering its close button before the panel is switched.
        serialRewardPanel.GetComponent<RewardSerialCode>().CloseRewardUI();
        serialRewardPanel.SetActive(enable);
    }
}
