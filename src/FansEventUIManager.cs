/*
 * Drives the fan-event mail screen. It builds one box per mail from the fan-event system's data,
 * lays the boxes in a row and centres the focused one. It also keeps the quick, promise and
 * refresh buttons in step with that box. CheckInitStatus is the main entry: it builds boxes
 * through CreateBoxs, refocuses through ChangeOption and picks the empty or list view through
 * ChangeBGGO. Every button handler reads the shared box list and focus index; the list is null
 * after ClearBoxs. Handlers check role resources, confirm through the ask box, then post the
 * request to the fan-event system.
 */
using System.Collections.Generic;
using UnityEngine;

public class FansEventUIManager : MonoBehaviour
{
    /// <summary>
    /// Centres the focused box; if it is unassigned, ChangeOption logs a warning and returns before
    /// clamping the index or updating the arrows.
    /// </summary>
    [SerializeField]private UICenterOnChild m_UICenter;

    /// <summary>
    /// Index into m_AllEventBoxs of the focused mail; CheckInitStatus keeps it across rebuilds,
    /// ChangeOption clamps it and ReCretaeBoxs resets it to 0.
    /// </summary>
    private int m_CurrFocusIndex;

    [SerializeField]private GameObject m_ArrowGO_L;
    [SerializeField]private GameObject m_ArrowGO_R;

    /// <summary>
    /// Clones built for the current mails, in data order minus skipped entries; null when nothing
    /// is built, which the readers check before indexing.
    /// </summary>
    private List<FansEventUI_Box> m_AllEventBoxs;
    /// <summary>
    /// Template box; every clone takes its parent and starts from its local position.
    /// </summary>
    [SerializeField]private FansEventUI_Box m_MailPrefab;

    /// <summary>
    /// Step between neighbouring boxes: box i sits at the template position plus i times this, so
    /// with (485,0) the entry at i = 2 lands 970 units to the right.
    /// </summary>
    [SerializeField] private Vector2 m_ItemOffSet = new Vector2(485,0);

    /// <summary>
    /// Only one listener is kept, and ListenerChangeOption replaces it; it receives the GUID of the
    /// newly focused mail.
    /// </summary>
    private FansEventSystem.OnChangeOptionHandler m_OnChangeOption;

    /// <summary>
    /// List view, shown when there are mails; m_InitManagerGO is the view shown when there are
    /// none.
    /// </summary>
    [SerializeField]private GameObject m_NormalManagerGO;
    [SerializeField] private GameObject m_InitManagerGO;

    [SerializeField] private GameObject m_RefreshAskGO;
    [SerializeField] private UILabel m_UILabRefreshContent;

    private bool m_CurrIsList;
    [SerializeField]private Animation m_AnimChange;
    
    /// <summary>
    /// Time.time of the last drag OnDrag acted on, used to throttle drag steps.
    /// </summary>
    private float m_OperaTime = 0f;

    [SerializeField]private FansEventUI_OperaButtons m_OperaButtons;
    [SerializeField]private FansEventUI_AskBox m_AskBox;
    
    // Use this for initialization
	void Awake () 
	{
	    // Hands this manager to the fan-event system so the system can call back into it.
	    SWDApplication.instance.fansEventSystem.SetUIManaget(this);
	    
	}

    private void OnEnable()
    {
        // A fresh fan-info request is posted on every enable; OnDisable destroys the boxes, so
        // nothing built on a previous visit is kept.
        SWDApplication.instance.fansEventSystem.PostGetFansInfo();
    }

    private void OnDisable()
    {
        ClearBoxs();
    }

    /// <summary>
    /// With no mails, it disables quick and promise, shows the refresh cost and switches to the
    /// initial view. With mails, it rebuilds the boxes and restores the clamped focus index. It
    /// then prices the buttons from the focused mail and offers a free refresh through the ask box
    /// when isAsk is true and one is available.
    /// </summary>
    public void CheckInitStatus(bool isAsk = true)
    {
        var eventDatas = SWDApplication.instance.fansEventSystem.GetFansEventDatas();

        // A null list is treated as empty so the no-mail branch handles it.
        if (eventDatas == null)
        {
            eventDatas = new List<FansEventData_Nise>();
           
        }

        if (eventDatas.Count == 0)
        {
            m_OperaButtons.SetButtonEnable_Quick(false);
            // The refresh price is set in both branches, since refreshing is the one action still
            // offered with no mails.
            m_OperaButtons.SetCostDiamond_Refresh(SWDApplication.instance.fansEventSystem.GetRefreshCostDiamond());
            m_OperaButtons.SetButtonEnable_Promise(false);
            ChangeBGGO(false);
        }

        else
        {
            CreateBoxs(eventDatas);

            FocusCurrIndex();
            
            m_OperaButtons.SetButtonEnable_Quick(true);
            
            var promiseNeedDiamond = SWDApplication.instance.fansEventSystem.GetPromiseNeedDiamond();

            // int.MaxValue from GetPromiseNeedDiamond is handled as a special value: the quick
            // cost is shown as 0 instead of being added to it, which would overflow int. Otherwise
            // quick 50 plus promise 30 shows 80.
            if (promiseNeedDiamond == int.MaxValue)
            {
                m_OperaButtons.SetCostDiamond_Quick(0);
            }
            else
            {
                m_OperaButtons.SetCostDiamond_Quick(GetCurrFocusMailQuickDiamond() + promiseNeedDiamond);
            }
            
            m_OperaButtons.SetCostDiamond_Refresh(SWDApplication.instance.fansEventSystem.GetRefreshCostDiamond());

            // A promised mail, or one whose template cannot be found (reported as true), disables
            // both quick and promise; the AP cost is set only while promising is still possible.
            var CurrMailPromised = GetCurrMailPromised();
            
            m_OperaButtons.SetButtonEnable_Quick(!CurrMailPromised);
            m_OperaButtons.SetButtonEnable_Promise(!CurrMailPromised);

            if (!CurrMailPromised)
            {
                m_OperaButtons.SetCostAP_Promise(GetCurrMailQuickAP());                
            }
            
            ChangeBGGO(true);
            
            if (isAsk)
            {
                if (SWDApplication.instance.fansEventSystem.CheckHaveFreeRefresh())
                {
                    if (m_AskBox != null)
                    {
                        m_AskBox.OpenAsk(SentenceManager.GetSystemSentence(4516),OnDecideFreeRefresh);                        
                    }
                }

                

            }

            if (m_OnChangeOption != null)
            {
                m_OnChangeOption(m_AllEventBoxs[m_CurrFocusIndex].GUID);
            }
        }

    }

    private void OnDecideFreeRefresh(bool isRefresh)
    {
        if (isRefresh)
        {
            SWDApplication.instance.fansEventSystem.PostRefresh();
        }
    }

    /// <summary>
    /// Both views inactive or both active: they are set directly. From the initial view to the
    /// list: plays m_AnimChange if assigned, else cross-fades with UIFade. From the list back to
    /// the initial view: cross-fades. If the requested view is already the only one shown, no
    /// branch matches and nothing changes.
    /// </summary>
    private void ChangeBGGO(bool isList)
    {
        if (!m_InitManagerGO.activeSelf && !m_NormalManagerGO.activeSelf)
        {
            m_InitManagerGO.SetActive(!isList);
            m_NormalManagerGO.SetActive(isList);
        }

        else if(m_InitManagerGO.activeSelf && m_NormalManagerGO.activeSelf)
        {
            if (m_InitManagerGO != null)
            {
                m_InitManagerGO.SetActive(!isList);              
            }

            if (m_NormalManagerGO != null)
            {
                m_NormalManagerGO.SetActive(isList);
            }
        }

        else if (isList && m_InitManagerGO.activeSelf)
        {
            if (m_AnimChange != null)
            {
                // The initial view is hidden at once; the list view is brought up later by
                // OnAnimChangeEvent with the same UIFade call the non-animated path uses for it.
                m_InitManagerGO.SetActive(false);
                
                m_AnimChange.gameObject.SetActive(true);
                m_AnimChange.enabled = true;
                m_AnimChange.Play();
            }

            else
            {
                UIFade.FadeOutFadeIn(m_InitManagerGO);             
                UIFade.FadeInFadeOut(m_NormalManagerGO);                              
            }
        }

        else if (!isList && m_NormalManagerGO.activeSelf)
        {
            UIFade.FadeInFadeOut(m_InitManagerGO);
            UIFade.FadeOutFadeIn(m_NormalManagerGO);            
        }

    }

    /// <summary>
    /// Brings up the list view with the fade used elsewhere for showing it, then hides the
    /// animation object 0.5 s later through OnTest.
    /// </summary>
    public void OnAnimChangeEvent()
    {
        UIFade.FadeInFadeOut(m_NormalManagerGO);

        // Invoke finds the method by its name string, so renaming OnTest silently stops the
        // animation object from being hidden.
        Invoke("OnTest",0.5f);
    }

    void OnTest()
    {
        if (m_AnimChange != null)
        {
            m_AnimChange.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 創建Boxs.
    /// </summary>
    void CreateBoxs(List<FansEventData_Nise> allFansDatas)
    {
        // Old clones are destroyed first so a rebuild never leaves earlier boxes beside the new
        // ones.
        ClearBoxs();

        if (allFansDatas == null || allFansDatas.Count == 0)
        {
            SWDApplication.UniWarningDebug("ERROR:創建所有信件資料失敗，沒有資料!");
            return;
        }
        if (m_MailPrefab == null)
        {
            SWDApplication.UniWarningDebug("ERROR:創建所有信件資料失敗，未設置信件預製物參照!");
            return;
        }

        m_AllEventBoxs = new List<FansEventUI_Box>();

        // Null entries and entries without a template are skipped, so the box list can hold fewer
        // items than allFansDatas.
        for (int i = 0; i < allFansDatas.Count; i++)
        {
            if (allFansDatas[i] == null)
            {
                continue;
            }
            
            var eventDatas = GameDataDB.FansEventDB.GetData(allFansDatas[i].GUID);

            if (eventDatas == null)
            {
                SWDApplication.UniWarningDebug("ERROR:找不到粉絲事件樣版資料! 樣版編號:" + i);
            }
            else
            {
                var duplicatMailGO = Instantiate(m_MailPrefab) as FansEventUI_Box;
                duplicatMailGO.transform.parent = m_MailPrefab.transform.parent;
                duplicatMailGO.transform.localScale = Vector3.one;
                // The offset multiplies by the data index i, not by the number of boxes already
                // added.
                duplicatMailGO.transform.localPosition = m_MailPrefab.transform.localPosition + new Vector3(m_ItemOffSet.x * i, m_ItemOffSet.y * i, 0);

                duplicatMailGO.gameObject.SetActive(true);

                duplicatMailGO.GUID = allFansDatas[i].GUID;
                duplicatMailGO.SetStarCount(eventDatas.EventLevel);

                // Each box gets the next refresh slot text computed from the current server time.
                duplicatMailGO.SetRefreshTime(GetNextRefreshTimeStr());

                duplicatMailGO.SetRoleName(SWDApplication.instance.roleSystem.GetRoleName());

                var tempContent = SentenceManager.GetSystemSentence(eventDatas.SentenceGUID_0);

                var sceneTmp = GameDataDB.SceneDB.GetData(eventDatas.SceneGUID);

                if (sceneTmp == null)
                {
                    SWDApplication.UniWarningDebug("ERROR:找不到場景樣版資料! 樣版編號:" + eventDatas.SceneGUID);
                }

                // The intro sentence is a format string that receives the scene name and the event
                // name as its first and second arguments; a missing scene gives an empty name
                // rather than dropping the box.
                var introduction = string.Format(SentenceManager.GetSystemSentence(eventDatas.SentenceGUID_1), sceneTmp == null? string.Empty : sceneTmp.Name, eventDatas.Name);

                var dialog = SentenceManager.GetSystemSentence(eventDatas.SentenceGUID_2);
                
                duplicatMailGO.SetMailContent(tempContent, introduction, dialog);

                duplicatMailGO.SetSurplusSecond(-1);
                duplicatMailGO.SetPromiseTimes(SWDApplication.instance.fansEventSystem.GetSurplusPromiseTimes_Free());
                // The three cost items go in as parallel arrays, id and count matched by position
                // A, B, C.
                duplicatMailGO.SetNeedItem(
                    new int[]
                    {
                        eventDatas.CostItemGUID_A,
                        eventDatas.CostItemGUID_B,
                        eventDatas.CostItemGUID_C
                    }, 
                    new int[]{
                        eventDatas.CostItemCount_A,
                        eventDatas.CostItemCount_B,
                        eventDatas.CostItemCount_C
                    });

                
                m_AllEventBoxs.Add(duplicatMailGO);
            }
        }
    }

    /// <summary>
    /// 清除所有Box.
    /// </summary>
    void ClearBoxs()
    {
        // Destroys every clone and sets the list to null, which the other methods treat as no
        // mails; entries already destroyed compare equal to null under Unity's equality and are
        // skipped.
        if (m_AllEventBoxs == null)
        {
            return;
        }

        for (int i = 0; i < m_AllEventBoxs.Count; i++)
        {
            if (m_AllEventBoxs[i] == null)
            {
                continue;
            }

            Destroy(m_AllEventBoxs[i].gameObject);
        }

        m_AllEventBoxs = null;

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// 取得下次刷新的時間字串.
    /// </summary>
    /// <returns></returns>
    string GetNextRefreshTimeStr()
    {
        // Before 12:00 server time the next slot is 12:00; before 20:00 it is 20:00. Later it is
        // 12:00 with sentence 26 as the first argument, so hour 9 gives "12","00", hour 15 gives
        // "20","00" and hour 21 takes the last branch.
        var serverTime = S_Tools.GetServerDateTime();

        if (serverTime.Hour < 12)
        {
            return string.Format(SentenceManager.GetSystemSentence(4503),string.Empty,"12","00");
        }

        if (serverTime.Hour < 20)
        {
            return string.Format(SentenceManager.GetSystemSentence(4503), string.Empty, "20","00");
        }
        return string.Format(SentenceManager.GetSystemSentence(4503),SentenceManager.GetSystemSentence(26),"12","00");
    }

    public void OnClickArror_L()
    {
        if (m_AllEventBoxs == null || m_AllEventBoxs.Count == 0)
        {
            return;
        }

        // Stepping past either end is harmless because ChangeOption clamps the index back; a left
        // click at index 0 stays at 0.
        m_CurrFocusIndex--;
        ChangeOption();
    }

    public void OnClickArror_R()
    {
        if (m_AllEventBoxs == null || m_AllEventBoxs.Count == 0)
        {
            return;
        }

        m_CurrFocusIndex++;
        ChangeOption();
    }

    /// <summary>
    /// With no boxes, both arrows are hidden and ChangeOption is not called, since its clamp and
    /// lookup need at least one box.
    /// </summary>
    void FocusCurrIndex()
    {
        if (m_AllEventBoxs == null || m_AllEventBoxs.Count == 0)
        {
            m_ArrowGO_L.SetActive(false);
            m_ArrowGO_R.SetActive(false);
            return;
        }
        ChangeOption();
    }

    /// <summary>
    /// Same as FocusCurrIndex, but focus returns to the first box.
    /// </summary>
    void FocusFirstIndex()
    {

        if (m_AllEventBoxs == null || m_AllEventBoxs.Count == 0)
        {
            m_ArrowGO_L.SetActive(false);
            m_ArrowGO_R.SetActive(false);
            return;
        }

        m_CurrFocusIndex = 0;
        ChangeOption();
    }

    /// <summary>
    /// Clamps the focus index and shows each arrow only when a box lies in that direction. Then it
    /// centres the focused box, notifies the listener and reprices the buttons for that mail. It
    /// needs at least one box: with an empty list the clamp range is 0 to -1.
    /// </summary>
    void ChangeOption()
    {
        if (m_UICenter == null)
        {
            SWDApplication.UniWarningDebug("Warning:切換項目失敗，未設置聚焦工具!");
            return;
        }

        // With 3 boxes, -1 becomes 0 and 3 becomes 2; index 0 hides the left arrow, index 2 the
        // right, index 1 shows both, and a single box hides both.
        m_CurrFocusIndex = Mathf.Clamp(m_CurrFocusIndex, 0, m_AllEventBoxs.Count - 1);

        m_ArrowGO_L.SetActive(m_CurrFocusIndex == 0? false:true);
        m_ArrowGO_R.SetActive(m_CurrFocusIndex == m_AllEventBoxs.Count - 1 ? false : true);

        m_UICenter.CenterOn(m_AllEventBoxs[m_CurrFocusIndex].transform);

        if (m_OnChangeOption != null)
        {
            m_OnChangeOption(m_AllEventBoxs[m_CurrFocusIndex].GUID);
        }

        var mailPromised = GetCurrMailPromised();

        m_OperaButtons.SetButtonEnable_Quick(!mailPromised);
        m_OperaButtons.SetButtonEnable_Promise(!mailPromised);

        if (!mailPromised)
        {
            // Same int.MaxValue handling as in CheckInitStatus, to avoid adding to the special
            // value.
            var promiseNeedDiamond = SWDApplication.instance.fansEventSystem.GetPromiseNeedDiamond();

            if (promiseNeedDiamond == int.MaxValue)
            {
                m_OperaButtons.SetCostDiamond_Quick(0);
            }
            else
            {
                m_OperaButtons.SetCostDiamond_Quick(GetCurrFocusMailQuickDiamond() + promiseNeedDiamond);
            }
            m_OperaButtons.SetCostAP_Promise(GetCurrMailQuickAP());            
        }
    }

    /// <summary>
    /// Turns horizontal drags into arrow steps, at most one every 0.15 s. A drag at 1.00 s is
    /// handled; one at 1.10 s is ignored because 1.00 + 0.15 &gt;= 1.10. The timestamp also updates
    /// when |x| is 5 or less, so a small move restarts the wait. x &gt; 5 goes to the previous box,
    /// x &lt; -5 to the next.
    /// </summary>
    void OnDrag(Vector2 delat)
    {
        if (m_OperaTime + 0.15f >= Time.time)
        {
            return;
        }

        m_OperaTime = Time.time;

        if (delat.x > 5f)
        {
            OnClickArror_L();
        }

        if (delat.x < -5f)
        {
            OnClickArror_R();
        }
    }


    public void ListenerChangeOption(FansEventSystem.OnChangeOptionHandler onChangeOption)
    {
        m_OnChangeOption = onChangeOption;
    }

    void SetAskContent(string content)
    {
        if (m_UILabRefreshContent == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置詢問內容顯示失敗，未設置詢問內容介面參照!");
            return;
        }

        m_UILabRefreshContent.text = content;
    }

    /// <summary>
    /// Sets the list view on and the initial view off for true, the reverse for false, without the
    /// animation or fades ChangeBGGO uses.
    /// </summary>
    void MainDataSwitch(bool sw)
    {
        if (m_NormalManagerGO != null)
        {
            m_NormalManagerGO.SetActive(sw);
        }

        if (m_InitManagerGO != null)
        {
            m_InitManagerGO.SetActive(!sw);
        }
    }

    /// <summary>
    /// Focus returns to the first mail, and since isAsk defaults to true, a free refresh may be
    /// offered again.
    /// </summary>
    public void ReCretaeBoxs()
    {
        m_CurrFocusIndex = 0;

        ClearBoxs();

        CheckInitStatus();
    }

    /// <summary>
    /// For a promised mail, only the quick diamond cost counts. Otherwise the mail's AP cost is
    /// checked first, int.MaxValue stops with message 4520, and a promise cost of 0 or less falls
    /// back to the quick-only path. A positive promise cost is added to the quick cost. A total of
    /// 0 skips the prompt and opens the room selection directly.
    /// </summary>
    public void OnClickQuick()
    {
        if (GetCurrMailPromised())
        {
            var quickDiamond = GetCurrFocusMailQuickDiamond();
            if (SWDApplication.instance.roleSystem.GetRole_Diamond() < quickDiamond)
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
                return;
            }
            
            if (quickDiamond > 0)
            {
                m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4521), quickDiamond), OnDecideQuick);                
            }
            else
            {
                SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.Room);
            }
        }
        else
        {
            if (SWDApplication.instance.roleSystem.GetRole_AP() < GetCurrMailQuickAP())
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.ActionPointStore);
                return;
            }
            
            var promiseNeedDiamond = SWDApplication.instance.fansEventSystem.GetPromiseNeedDiamond();

            if (promiseNeedDiamond == int.MaxValue)
            {
                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(4520));
                return;
            }

            if (promiseNeedDiamond <= 0)
            {
                var quickDiamond = GetCurrFocusMailQuickDiamond();
                
                if (SWDApplication.instance.roleSystem.GetRole_Diamond() < quickDiamond)
                {
                    SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
                    return;
                }
                
                if (quickDiamond > 0)
                {
                    m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4521), quickDiamond), OnDecideQuick);
                }

                else
                {
                    SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.Room);
                }
            }
            
            else
            {
                // Promise 30 and quick 50 ask for 80; on this path the diamond balance is checked
                // only after the player accepts, in OnDecideQuickAndPromiseSpend.
                var quickDiamond = promiseNeedDiamond + GetCurrFocusMailQuickDiamond();

                if (quickDiamond > 0)
                {
                    m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4525), quickDiamond,SWDApplication.instance.fansEventSystem.GetDiamondPromiseTimes()), OnDecideQuickAndPromiseSpend);                
                }
                else
                {
                    SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.Room);
                }                
            }

           
        }
    }

    void OnDecideQuick(bool isQuick)
    {
        if (isQuick)
        {
            SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.Room);
        }
    }

    void OnDecideQuickAndPromiseSpend(bool isQuick)
    {
        if (isQuick)
        {
            // Both costs are read again at answer time instead of reusing the total shown in the
            // prompt.
            var needQuickDiamond = SWDApplication.instance.fansEventSystem.GetPromiseNeedDiamond() +
                                   GetCurrFocusMailQuickDiamond();

            if (SWDApplication.instance.roleSystem.GetRole_Diamond() < needQuickDiamond)
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
                return;
            }
            
            if (isQuick)
            {
                SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.Room);
            }            
        }
    }

    /// <summary>
    /// A balance below the cost opens the diamond store. A paid refresh applies the daily cap from
    /// function switch 45 when that value is positive: with cap 5, five refreshes today show string
    /// 160704 and four ask with sentence 4529. A cap of 0 or less asks with 4522. A free refresh
    /// asks with 4524 when mails are shown, else refreshes at once.
    /// </summary>
    public void OnClickRefresh()
    {
        var needDiamond = SWDApplication.instance.fansEventSystem.GetRefreshCostDiamond();

        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < needDiamond)
        {
            SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
            return;
        }

        if (needDiamond > 0)
        {
            int maxRefreshSet = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_45);
            if (maxRefreshSet > 0)
            {
                if (SWDApplication.instance.fansEventSystem.GetTodayRefreshTimes() >= maxRefreshSet)
                {
                    SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(160704).Name);
                }
                else
                {
                    m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4529), needDiamond, SWDApplication.instance.fansEventSystem.GetTodayRefreshTimes(), maxRefreshSet), OnDecideRefresh);
                }             
            }
            else
            {
                m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4522), needDiamond, SWDApplication.instance.fansEventSystem.GetTodayRefreshTimes()), OnDecideRefresh);
            }



        }
        else if (m_AllEventBoxs != null && m_AllEventBoxs.Count > 0)
        {
            m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4524), SWDApplication.instance.fansEventSystem.GetTodayRefreshTimes()), OnDecideRefresh);
        }
        else
        {
            OnDecideRefresh(true);
        }

    }

    void OnDecideRefresh(bool isRefresh)
    {
        if (isRefresh)
        {
            SWDApplication.instance.fansEventSystem.PostRefresh();
        }
    }

    /// <summary>
    /// With mails on screen, it asks with the same prompt as the free-refresh offer and refreshes
    /// on yes; with none it refreshes at once.
    /// </summary>
    public void OnClickReceiver()
    {
        
        if (m_AllEventBoxs != null && m_AllEventBoxs.Count > 0)
        {
            if (m_AskBox != null)
            {
                m_AskBox.OpenAsk(SentenceManager.GetSystemSentence(4516), OnDecideFreeRefresh);
            }
        }
        else
        {
            OnDecideRefresh(true);
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: focus, scene conflict, AP, items A, B, C,
    /// then promise diamonds. It posts the promise directly when no diamonds are needed, otherwise
    /// after confirmation.
    /// </summary>
    public void OnClickPromise()
    {
        if (m_AllEventBoxs == null || m_CurrFocusIndex > m_AllEventBoxs.Count - 1 || m_AllEventBoxs[m_CurrFocusIndex] == null)
        {
            SWDApplication.UniWarningDebug("ERROR:點擊答應執行失敗，沒有資料");
            return;
        }

        // The focused mail's scene id goes to the system; if the GUID it returns names a fan-event
        // template, that event's name is shown with sentence 4528 and the promise stops.
        var currSceneGUID =
            SWDApplication.instance.fansEventSystem.GetScenePromiseGUID(GetCurrMailSceneID());

        var conflictEvent =
            GameDataDB.FansEventDB.GetData(currSceneGUID);

        if (conflictEvent != null)
        {
            
            SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(4528),conflictEvent.Name));
            return;
        }

        var currMail = GameDataDB.FansEventDB.GetData(m_AllEventBoxs[m_CurrFocusIndex].GUID);

        if (currMail == null)
        {
            SWDApplication.UniWarningDebug("ERROR:點擊答應執行失敗，找不到粉絲事件樣版! 樣版編號:" + m_AllEventBoxs[m_CurrFocusIndex].GUID);
            return;
        }

        if (SWDApplication.instance.roleSystem.GetRole_AP() < currMail.CostAP)
        {
            SWDApplication.instance.ShowShortageWindow(ShortageWindowType.ActionPointStore);
            return;
        }

        if (SWDApplication.instance.roleSystem.GetItemCount(currMail.CostItemGUID_A) < currMail.CostItemCount_A)
        {
            // An item id of -2 routes the shortage to the money store window, and any other id to
            // the item-shortage message; B and C follow the same rule.
            if (currMail.CostItemGUID_A == -2)
            {
                
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore);
            }
            else
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.FansEvent_ItemShortage);
            }
            
            return;
        }

        if (SWDApplication.instance.roleSystem.GetItemCount(currMail.CostItemGUID_B) < currMail.CostItemCount_B)
        {
            if (currMail.CostItemGUID_B == -2)
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore);
            }
            else
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.FansEvent_ItemShortage);
            }
            
            return;
        }

        if (SWDApplication.instance.roleSystem.GetItemCount(currMail.CostItemGUID_C) < currMail.CostItemCount_C)
        {
            if (currMail.CostItemGUID_C == -2)
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore);
            }
            else
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.FansEvent_ItemShortage);
            }
            
            return;
        }

        var promiseDiamond = SWDApplication.instance.fansEventSystem.GetPromiseNeedDiamond();

        // int.MaxValue means promising is refused with message 4520, as in OnClickQuick.
        if (promiseDiamond == int.MaxValue)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(4520));
            return;
        }

        if (promiseDiamond > 0)
        {
            m_AskBox.OpenAsk(string.Format(SentenceManager.GetSystemSentence(4519),promiseDiamond,SWDApplication.instance.fansEventSystem.GetDiamondPromiseTimes()), OnDecidePromise);
        }
        else
        {
            SWDApplication.instance.fansEventSystem.PostPromise(m_AllEventBoxs[m_CurrFocusIndex].GUID);
        }
    }

    void OnDecidePromise(bool isPromise)
    {
        if (isPromise)
        {
            // Reads the focus index at answer time, so the promise goes to whichever box is
            // focused when the player confirms.
            SWDApplication.instance.fansEventSystem.PostPromise(m_AllEventBoxs[m_CurrFocusIndex].GUID);
        }
    }

    /// <summary>
    /// Resolves the focused box to its template. It returns null, logging, when the list is null,
    /// the index is outside 0..Count-1, or the box or template is missing; the helpers below turn
    /// null into fixed fallback values.
    /// </summary>
    S_FansEvent_Tmp GetCurrMailTmp()
    {
        if (m_AllEventBoxs == null)
        {
            return null;
        }

        if (m_AllEventBoxs == null || m_CurrFocusIndex < 0 || m_CurrFocusIndex > m_AllEventBoxs.Count - 1 || m_AllEventBoxs[m_CurrFocusIndex] == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件速成所需消費寶石數失敗，沒有資料");
            return null;
        }
        var mailTmp = GameDataDB.FansEventDB.GetData(m_AllEventBoxs[m_CurrFocusIndex].GUID);

        if (mailTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到粉絲事件樣版，樣版編號:" + m_AllEventBoxs[m_CurrFocusIndex].GUID);
        }

        return mailTmp;
    }

    /// <summary>
    /// Returns 0 without a template, which OnClickQuick treats as a free quick completion and skips
    /// the prompt.
    /// </summary>
    int GetCurrFocusMailQuickDiamond()
    {
        var tmp = GetCurrMailTmp();

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件速成所需消費寶石數失敗，找不到樣版資料!");
            return 0;
        }

        return tmp.QuickDiamond;
    }
    
    /// <summary>
    /// Reports true without a template, so callers disable quick and promise for a mail they cannot
    /// resolve.
    /// </summary>
    bool GetCurrMailPromised()
    {
        var tmp = GetCurrMailTmp();

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件是否已經答應了失敗，找不到樣版資料!");
            return true;
        }

        return SWDApplication.instance.fansEventSystem.GetMailPromised(tmp.GUID);
    }

    int GetCurrMailQuickAP()
    {
        var tmp = GetCurrMailTmp();

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件速成所需消費寶石數失敗，找不到樣版資料!");
            return 0;
        }

        return tmp.CostAP;
    }

    /// <summary>
    /// Returns 0 without a template; OnClickPromise passes that id to GetScenePromiseGUID.
    /// </summary>
    int GetCurrMailSceneID()
    {
        var tmp = GetCurrMailTmp();

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件速成所需消費寶石數失敗，找不到樣版資料!");
            return 0;
        }

        return tmp.SceneGUID;
    }
}
