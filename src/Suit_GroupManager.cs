/*
 * Lays out the suit cards of one group as a carousel around a focus position. EnterShow loads this
 * group's templates from the suit database once, creates cards up to two past the focus, and after
 * 0.1 s names the focused suit and fades the picture panel in. ExitShow fades the panel out and
 * after 1 s destroys every card and resets focus to zero. MoveCard shifts focusIndex, retargets
 * each card's slot relative to the new focus, and after the move delay creates any cards now
 * needed. Update eases the panel alpha toward the target set by GroupSwitch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Cards are created lazily and kept in m_AllSuits in creation order. Lookups by carousel position
/// therefore compare each card's own index with focusIndex rather than relying on the list
/// position.
/// </summary>
public class Suit_GroupManager : MonoBehaviour
{
    #region Parameter    
    //-----------------------------------------------------
    /// <summary>
    /// 套裝群組
    /// </summary>
    [SerializeField]
    private ENUM_SuitGroup m_Group;
    //-----------------------------------------------------
    /// <summary>
    /// 圖片根物件面板實例
    /// </summary>
    [SerializeField]
    private UIPanel m_AvatarPictureRoot;
    //-----------------------------------------------------
    /// <summary>
    /// 所有已設置套裝樣版(本地端)
    /// </summary>
    private List<S_Suit_Tmp> m_AllSuitTmps;
    //-----------------------------------------------------
    /// <summary>
    /// 所有套裝物件實例
    /// </summary>
    private List<Suit_SuitManager> m_AllSuits;
    //-----------------------------------------------------
    /// <summary>
    /// 焦點位置
    /// </summary>
    public int focusIndex { get; private set; }
    //-----------------------------------------------------
    /// <summary>
    /// 群組初始化旗標，物件銷毀時重置為true
    /// </summary>
    private static bool init = true;
    //-----------------------------------------------------
    /// <summary>
    /// 群組目標淡入淡出值
    /// </summary>
    private float m_GroupTargetAlpha;
    //-----------------------------------------------------
    /// <summary>
    /// 群組目前淡入淡出值
    /// </summary>
    private float m_GroupCurrAlpha;
    #endregion

    #region Property
    //-----------------------------------------------------
    /// <summary>
    /// 套裝群組
    /// </summary>
    public ENUM_SuitGroup group { get { return m_Group; } }
    #endregion

    #region MonoBehaviour
    //-----------------------------------------------------
    /// <summary>
    /// 套裝物件初始化
    /// </summary>
    void Awake()
    {
    }
    //-----------------------------------------------------
    /// <summary>
    /// 設置初始套裝樣版
    /// </summary>
    void SetInitTmpData()
    {
        // A missing picture root returns before the list is created, so m_AllSuitTmps stays null
        // and EnterShow will try loading again on its next call.
        if (m_AvatarPictureRoot == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置套裝圖片管理物件實例!");
            return;
        }
        //---------------------
        if (m_AllSuitTmps == null)
        {
            m_AllSuitTmps = new List<S_Suit_Tmp>();
        }
        //---------------------
        GameDataDB.SuitDB.ResetByOrder();
        // The loop reads GetDataSize records through GetDataByOrder after ResetByOrder. It keeps
        // only non-null templates whose Type matches this group, in the order returned, and the
        // list index becomes the card index.
        int size = GameDataDB.SuitDB.GetDataSize();
        for (int i = 0; i < size; i++)
        {
            S_Suit_Tmp tmp = GameDataDB.SuitDB.GetDataByOrder();
            if (tmp == null) continue;
            if (tmp.Type != m_Group) continue;
            m_AllSuitTmps.Add(tmp);
        }
        //---------------------
    }
    //-----------------------------------------------------
    /// <summary>
    /// 物件銷毀時重置初始化旗標
    /// </summary>
    void OnDestroy()
    {
        // The flag is static, so destroying any one instance resets it for every instance of this
        // class.
        init = true;
    }
    //-----------------------------------------------------
    /// <summary>
    /// 檢查擺放卡片數量
    /// </summary>
    void CheckCardCount()
    {
        // Ensures a card exists for each template index from 0 through focusIndex + 2, with the
        // suit system's mask switched on while it works. Example: focusIndex 3 with 10 templates
        // checks indices 0..5 and creates only the missing ones. With 4 templates the loop reaches
        // index 4, switches the mask off and returns early.
        if (m_AvatarPictureRoot == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置套裝圖片管理物件實例!");
            return;
        }
        //----------------------------------------
        if (m_AllSuitTmps == null || m_AllSuitTmps.Count == 0)
        {
            SWDApplication.UniWarningDebug("Warning:此群組沒有任何套裝!");
            return;
        }
        //----------------------------------------
        SWDApplication.instance.suitSystem.MaskSwitch(true);
        //----------------------------------------
        if (m_AllSuits == null)
        {
            m_AllSuits = new List<Suit_SuitManager>();
        }
        //----------------------------------------
        for (int i = 0; i <= focusIndex + 2; i++)
        {
            //檢查是否超出套裝總數
            if (i > m_AllSuitTmps.Count - 1)
            {
                // Reached when the templates run out before focusIndex + 2. The mask must be
                // switched off here too, because this return skips the call after the loop.
                SWDApplication.instance.suitSystem.MaskSwitch(false);
                return;
            }
            //-------
            if (m_AllSuitTmps[i] == null) continue;
            //-------
            if (!m_AllSuits.Exists(s => s != null && s.index == i))
            {
                // A card is created only for an index that has none yet. Repeated calls after each
                // move therefore add just the newly needed cards and never duplicate one.
                Suit_SuitManager sc = SWDApplication.instance.suitSystem.GetPicture(m_AllSuitTmps[i], m_AvatarPictureRoot.transform);
                if (sc == null)
                {
                    SWDApplication.UniWarningDebug("Warning:套裝樣版無效! GUID:" + m_AllSuitTmps[i].GUID);
                    continue;
                }
                // SetData stores the card's index and this manager; GetPositioning and the expand
                // methods compare that index with focusIndex. The starting slot comes from the
                // current focus, so a new card two past the focus starts OutsideRight.
                sc.SetData(i, this, m_AllSuitTmps[i]);
                sc.transform.parent = m_AvatarPictureRoot.transform;
                sc.SetPositioning(GetPositioning(i));
                m_AllSuits.Add(sc);
            }
        }
        SWDApplication.instance.suitSystem.MaskSwitch(false);
        //-------
    }
    //-----------------------------------------------------
    /// <summary>
    /// 初始化卡片位置
    /// </summary>
    void ResetInitPosition()
    {
        // Destroys every card and drops the list, so the next EnterShow rebuilds cards from index
        // 0. m_AllSuitTmps is kept, so templates are not reloaded.
        focusIndex = 0;
        //-------
        if (m_AllSuits == null) return;
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            Destroy(m_AllSuits[i].gameObject);
        }
        m_AllSuits.Clear();
        m_AllSuits = null;
    }
    #endregion

    #region IEnumerator
    //-----------------------------------------------------
    /// <summary>
    /// 進入介面(檢查群組初始化與檢查擺放卡片數量)
    /// </summary>
    public void EnterShow()
    {
        // A reset still pending from ExitShow would otherwise fire after re-entry and destroy the
        // newly built cards. It is cancelled and run at once instead, so cards are rebuilt from a
        // clean state.
        if (IsInvoking("ResetInitPosition"))
        {
            CancelInvoke("ResetInitPosition");
            ResetInitPosition();
        }
        if (m_AllSuitTmps == null)
        {
            SetInitTmpData();
        }
        CheckCardCount();
        // DelayShow, ResetInitPosition and OnFinishedMove are invoked by name as strings, so
        // renaming any of them silently breaks its delayed call.
        Invoke("DelayShow", 0.1f);
    }
    //-----------------------------------------------------
    /// <summary>
    /// 延遲進場
    /// </summary>
    void DelayShow()
    {
        SetSuitName();
        GroupSwitch(true);
    }
    //-----------------------------------------------------
    /// <summary>
    /// 設置套裝名稱
    /// </summary>
    void SetSuitName()
    {
        // Guards focusIndex against the template count; with no templates, no name is sent.
        if (m_AllSuitTmps != null && focusIndex <= m_AllSuitTmps.Count - 1)
        {
            SWDApplication.instance.suitSystem.OnSetSuitName(m_AllSuitTmps[focusIndex].Name);
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 離開介面(關閉群組)
    /// </summary>
    public void ExitShow()
    {
        GroupSwitch(false);
        // The 1 s delay leaves time for the fade-out. At 1.6667 per second, alpha drops from 1 to
        // 0 in about 0.6 s, before the cards are destroyed.
        Invoke("ResetInitPosition", 1f);
    }
    //-----------------------------------------------------
    /// <summary>
    /// 取得卡片位置
    /// </summary>
    /// <param name="index">卡片目標位置</param>
    /// <returns></returns>
    SuitSystem.EPositioning GetPositioning(int index)
    {
        //Focus
        if (index == focusIndex)
        {
            // The chain maps the offset index - focusIndex to a slot: 0 is Focus, -1 List, +1
            // Right, -2 or less OutsideLeft, +2 or more OutsideRight. Example: with focusIndex 2,
            // card 0 is OutsideLeft, card 1 List, card 3 Right and card 4 OutsideRight.
            return SuitSystem.EPositioning.Focus;
        }
        //List
        else if ((index - focusIndex) == -1)
        {
            return SuitSystem.EPositioning.List;
        }
        //Right
        else if ((index - focusIndex) == 1)
        {
            return SuitSystem.EPositioning.Right;
        }
        //OutsideLeft
        else if ((index - focusIndex) <= -2)
        {
            return SuitSystem.EPositioning.OutsideLeft;
        }
        //OutsideRight
        else if ((index - focusIndex) >= 2)
        {
            return SuitSystem.EPositioning.OutsideRight;
        }
        // Every integer offset is matched above; this line only meets C#'s rule that all paths
        // return a value.
        return SuitSystem.EPositioning.OutsideRight;
    }
    //-----------------------------------------------------
    /// <summary>
    /// 卡片群組淡入淡出開關
    /// </summary>
    /// <param name="sw"></param>
    void GroupSwitch(bool sw)
    {
        //--------
        //關閉
        if (sw == false)
        {
            // Only the target changes here; Update moves the panel alpha toward it over the
            // following frames.
            m_GroupTargetAlpha = 0.0f;
        }
        //開啟
        else if (sw == true)
        {
            m_GroupTargetAlpha = 1f;
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 淡入淡出目標值更新方法
    /// </summary>
    void Update()
    {
        //-------------
        if (Mathf.Approximately(m_GroupCurrAlpha, m_GroupTargetAlpha)) return;
        //-------------
        if (m_GroupCurrAlpha < m_GroupTargetAlpha)
        {
            // At 1.6667 per second, a full fade from 0 to 1 takes about 0.6 s; at 60 fps each
            // frame adds about 0.028. Overshoot is clamped to the target, so the Approximately
            // check then stops further updates.
            m_GroupCurrAlpha += (Time.deltaTime * 1.6667f);
            if (m_GroupCurrAlpha >= m_GroupTargetAlpha)
            {
                m_GroupCurrAlpha = m_GroupTargetAlpha;
            }
            SetGroupAlpha(m_GroupCurrAlpha);
        }
        else
        {
            m_GroupCurrAlpha -= (Time.deltaTime * 1.6667f);
            if (m_GroupCurrAlpha <= m_GroupTargetAlpha)
            {
                m_GroupCurrAlpha = m_GroupTargetAlpha;
            }
            SetGroupAlpha(m_GroupCurrAlpha);
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 設置卡片群組淡入淡出值
    /// </summary>
    /// <param name="alpha"></param>
    void SetGroupAlpha(float alpha)
    {
        //-------
        if (m_AvatarPictureRoot != null)
        {
            m_AvatarPictureRoot.alpha = alpha;
        }
        //-------
    }
    //-----------------------------------------------------
    /// <summary>
    /// 更新卡片焦點位置並通知卡片移動
    /// </summary>
    /// <param name="isLeft">方向開關(TRUE為左向)</param>
    public void MoveCard(bool isLeft)
    {
        // isLeft true advances focus to the next card, and false goes back one. Focus is bounded
        // by 0 and by the number of created cards minus one, not by the template count.
        int defaultFocus = focusIndex;
        if (!isLeft)
        {
            if (focusIndex > 0)
            {
                focusIndex--;
            }
        }
        else if (isLeft == true)
        {
            if (m_AllSuits != null && focusIndex < (m_AllSuits.Count - 1))
            {
                focusIndex++;
            }
        }
        // When focus could not move, the suit system is told at once that the operation finished,
        // and no card moves or name changes.
        if (defaultFocus == focusIndex)
        {
            SWDApplication.instance.suitSystem.OnFinishedOpera();
            return;
        }
        //------------------------
        SetSuitName();
        // Each card's target slot is recomputed from its index against the new focus. For example,
        // moving focus from 1 to 2 sends card 2 from Right to Focus and card 1 from Focus to List.
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            m_AllSuits[i].SetTargetPositioning(GetPositioning(m_AllSuits[i].index));
        }
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            m_AllSuits[i].MoveCard();
        }
        // Runs OnFinishedMove 0.501 s later; only then are cards now within focusIndex + 2
        // created.
        Invoke("OnFinishedMove", 0.501f);
    }
    //-----------------------------------------------------
    /// <summary>
    /// 卡片移動完成
    /// </summary>
    void OnFinishedMove()
    {
        // Reports the operation finished and, when the suit system gives a positive count for this
        // group, passes it to SetLoadInit. It then runs CheckCardCount to create the missing
        // cards.
        SWDApplication.instance.suitSystem.OnFinishedOpera();
        int totalCount = SWDApplication.instance.suitSystem.GetTotalCount(group);
        if (totalCount > 0)
        {
            SWDApplication.instance.suitSystem.SetLoadInit(totalCount);
        }
        CheckCardCount();
    }
    //-----------------------------------------------------
    /// <summary>
    /// 展開物品資訊
    /// </summary>
    /// <param name="index">卡片位置</param>
    public void Expand_Infor(int index)
    {
        // m_AllSuits must be non-null, so this runs only while cards exist. The card whose index
        // equals focusIndex is expanded and every other card is hidden.
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            if (m_AllSuits[i].index == focusIndex)
            {
                m_AllSuits[i].ExpandSwitch_Infor(true);
            }
            else
            {
                m_AllSuits[i].HideSwitch(true);
            }
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 關閉展開物品資訊
    /// </summary>
    public void CloseExpansion_Infor()
    {
        // Reverses Expand_Infor: the focused card is collapsed and the others are unhidden.
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            if (m_AllSuits[i].index == focusIndex)
            {
                m_AllSuits[i].ExpandSwitch_Infor(false);
            }
            else
            {
                m_AllSuits[i].HideSwitch(false);
            }
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 展開總服裝資訊
    /// </summary>
    public void Expand_Total()
    {
        // Same pattern as Expand_Infor, but uses the total-outfit expansion of the focused card.
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            if (m_AllSuits[i].index == focusIndex)
            {
                m_AllSuits[i].ExpandSwitch_Total(true);
            }
            else
            {
                m_AllSuits[i].HideSwitch(true);
            }
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 關閉展開總服裝資訊
    /// </summary>
    public void CloseExpansion_Total()
    {
        // Reverses Expand_Total for the focused card and unhides the rest.
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            if (m_AllSuits[i].index == focusIndex)
            {
                m_AllSuits[i].ExpandSwitch_Total(false);
            }
            else
            {
                m_AllSuits[i].HideSwitch(false);
            }
        }
    }
    //-----------------------------------------------------
    /// <summary>
    /// 重新檢查卡片提示
    /// </summary>
    public void CheckCardsTip()
    {
        if (m_AllSuits == null) return;
        //-----
        for (int i = 0; i < m_AllSuits.Count; i++)
        {
            if (m_AllSuits[i] == null) continue;
            m_AllSuits[i].CheckTip();
        }
        //-----
    }
    //-----------------------------------------------------
    /// <summary>
    /// 回傳等待生成數量
    /// </summary>
    /// <returns></returns>
    public int GetWaitCount()
    {
        // Estimates how many cards the next CheckCardCount will create. Before any card exists it
        // is the first three templates or fewer: 10 templates give 3, 2 give 2. After that it is 1
        // only when template focusIndex + 3 exists and fewer cards exist; e.g. focus 2, 10
        // templates and 4 cards give 1, since 5 < 10 and 5 > 4.
        if (m_AllSuitTmps == null) return 0;
        //-------
        if (m_AllSuits == null || m_AllSuits.Count == 0)
        {
            return Mathf.Min(3, m_AllSuitTmps.Count);
        }
        if (focusIndex + 3 < m_AllSuitTmps.Count && focusIndex + 3 > m_AllSuits.Count)
        {
            return 1;
        }
        return 0;
        //-------
    }
    #endregion
}
