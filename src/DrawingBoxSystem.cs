/*
 * Holds the list of prize-draw boxes and which one is shown, creates and destroys the draw UI, and
 * picks awards by weight from the DrawingBoxDataDB rows that belong to the current box. It also
 * tracks the player's accumulated points and the free-draw time for each free type. SetAllTmps
 * loads the boxes, and OnRequireEnterDataSuccess stores the score and calls OpenSystem, which
 * instantiates the UI on the first box. Paging moves currIndex, and every per-box getter reads
 * GetCurrTmp, returning 0, null or false when no box is selected. A draw result passes through
 * OnRequireDrawDataSuccess to the UI, and CloseObtainUI then resets the bar and broadcasts the
 * rows marked for broadcast.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DrawingBoxSystem 
{
    /// <summary>
    /// Null until SetAllTmps receives a non-empty list, so once set it has at least one entry;
    /// OpenSystem relies on this when it reads m_AllDatas[0].
    /// </summary>
    List<EachData> m_AllDatas;
    DrawingBoxUIManager m_UIManager;
    DrawingBox_Button m_EntranceButton;

    public int totalDataCount
    {
        get
        {
            if (m_AllDatas == null) return 0;
            return m_AllDatas.Count;
        }
    }

    int m_CurrIndex = 0;
    public int currIndex
    {
        get
        {
            return m_CurrIndex;
        }
    }

    /// <summary>
    /// Accumulated points from the server, set on entry and replaced after each draw.
    /// </summary>
    public int cumScore { get; private set; }

    public const int COUPON_ONCE_GUID = 19;
    public const int COUPON_TEN_GUID = 20;

    private DrawingBox_Lottery DrawingBoxLottery;

    /// <summary>
    /// Whether the last draw pushed points past the box's prize point; computed in
    /// OnRequireDrawDataSuccess and read by CloseObtainUI.
    /// </summary>
    bool m_IsOverflow;
    /// <summary>
    /// Data GUIDs from the last draw whose BroadCast is set; filled by CheckBroadcast and sent in
    /// CloseObtainUI.
    /// </summary>
    List<int> m_DrawingBoxDataGUID;
    
    // 抽獎免費時間
    private DateTime[] m_drawingBoxFreeTimes = new DateTime[(int)ENUM_DrawingBoxFreeType.ENUM_DrawingBoxFreeType_Max];

    /// <summary>
    /// Replaces the previous list only for non-empty input; null or empty input just logs and keeps
    /// the old list. Every new entry starts with serverOverTime false.
    /// </summary>
    public void SetAllTmps(List<S_DrawingBox_Tmp> allTmps) {
        if (allTmps == null || allTmps.Count == 0)
        {
            SWDApplication.UniDebug(" 目前沒有任何轉蛋活動!");
            return;
        }

        m_AllDatas = new List<EachData>();

        for (int i = 0; i < allTmps.Count; i++) {
            EachData each = new EachData();
            each.drawingBoxTmp = allTmps[i];
            m_AllDatas.Add(each);
        }
    }

    public void SetEntranceButton(DrawingBox_Button button) {
        m_EntranceButton = button;
    }

    /// <summary>
    /// Destroys any existing UI before creating a new one, so at most one instance is held.
    /// Function switch 46 picks the prefab: 0 the original, 1 the new one. Any other value, a
    /// missing prefab or a missing component shows the DrawingBox_Zeor window and leaves
    /// m_UIManager null. On success, the entrance button's room objects stay hidden until
    /// UIFadeOutFinished.
    /// </summary>
    public void OpenSystem()
    {
        m_CurrIndex = 0;

        if (m_UIManager != null)
            GameObject.Destroy(m_UIManager.gameObject);

        GameObject soure = null;

        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_46) == 0)
            soure = ResourceManager.Instance.GetGameObjectPrefab("DrawingBoxUI");
        else if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_46) == 1)
            soure = ResourceManager.Instance.GetGameObjectPrefab("DrawingBoxUI_new");
        
        if (soure == null)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.DrawingBox_Zeor);
            return;
        }

        GameObject go = GameObject.Instantiate(soure) as GameObject;
        m_UIManager = go.GetComponent<DrawingBoxUIManager>();

        if (m_UIManager == null)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.DrawingBox_Zeor);
            GameObject.Destroy(go);
            return;
        }

        if (m_EntranceButton != null)
            m_EntranceButton.RoomGOSwitch(false);

        // With no boxes loaded, the UI is created but never opened.
        if (m_AllDatas != null)
            m_UIManager.OpenUI(m_AllDatas[0]);
    }

    public bool IsChangeNext()
    {
        if (m_AllDatas == null || m_AllDatas.Count == 0) return false;
        return m_CurrIndex < m_AllDatas.Count - 1;
    }

    public bool IsChangePrev()
    {
        if (m_AllDatas == null || m_AllDatas.Count == 0) return false;
        return m_CurrIndex > 0;
    }

    /// <summary>
    /// IsChangeNext already guarantees room, so the clamp only keeps the index in range; true tells
    /// ChangeData the move is forward.
    /// </summary>
    public void OnChangeNext()
    {
        if (!IsChangeNext()) return;

        m_CurrIndex++;
        m_CurrIndex = Mathf.Clamp(m_CurrIndex, 0, m_AllDatas.Count - 1);

        if(m_UIManager != null)
            m_UIManager.ChangeData(m_AllDatas[m_CurrIndex], true);
    }

    public void OnChangePrev()
    {
        if (!IsChangePrev()) return;

        m_CurrIndex--;
        m_CurrIndex = Mathf.Clamp(m_CurrIndex, 0, m_AllDatas.Count - 1);

        if (m_UIManager != null)
            m_UIManager.ChangeData(m_AllDatas[m_CurrIndex], false);
    }

    /// <summary>
    /// Only asks the UI to close; destroying it and restoring the entrance button are done
    /// separately in UIFadeOutFinished.
    /// </summary>
    public void OnReturnSystem() {
        if (m_UIManager != null)
            m_UIManager.CloseUI();
    }

    public void UIFadeOutFinished() {
        if (m_UIManager != null)
            GameObject.Destroy(m_UIManager.gameObject);

        if (m_EntranceButton != null)
            m_EntranceButton.RoomGOSwitch(true);
        
        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// True when there is no valid current box or OnTimeOver has marked it over. Otherwise the UI's
    /// own check decides, so m_UIManager must exist by then.
    /// </summary>
    public bool CheckCurrTimeOut()
    {
        if (m_AllDatas == null) return true;
        if (m_CurrIndex < 0 || m_CurrIndex >= m_AllDatas.Count)  return true;
        if (m_AllDatas[m_CurrIndex].serverOverTime) return true;

        return m_UIManager.CheckCurrTimeOut();
    }

    /// <summary>
    /// These per-box getters all read GetCurrTmp and return 0 when there is no valid current box.
    /// </summary>
    public int GetCurrPrizePoint()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        return currData.PrizePoint;
    }

    
    public int GetCurrCostDiamond()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        return currData.CostDiamond;
    }
    

    public int GetCurrCostCoupon()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        return currData.CostCoupon;
    }

    public S_DrawingBox_Tmp GetCurrTmp()
    {
        if (m_AllDatas == null) return null;
        if (m_CurrIndex < 0 || m_CurrIndex >= m_AllDatas.Count) return null;

        return m_AllDatas[m_CurrIndex].drawingBoxTmp;
    }

    public int GetAppendGUID()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        return currData.GiftItem;
    }

    public int GetAppendCount()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        return currData.GiftItemCount;
    }

    public void OnUserChoosed()
    {
        if (m_UIManager != null)
            m_UIManager.OnUserChoosed();
    }

    /// <summary>
    /// True only when GUID is a row of the current box with FirstAward 1. The DB is walked with a
    /// shared cursor, so ResetByOrder must come right before the loop; an early return leaves the
    /// cursor partway through, and the next walk resets it.
    /// </summary>
    public bool CheckMost(int GUID)
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return false;

        int count = GameDataDB.DrawingBoxDataDB.GetDataSize();
        GameDataDB.DrawingBoxDataDB.ResetByOrder();

        for (int i = 0; i < count; i++)
        {
            S_DrawingBoxData_Tmp each = GameDataDB.DrawingBoxDataDB.GetDataByOrder();
            if (each.DrawingBoxGUID != currData.GUID) continue;

            if (each.GUID == GUID)
            {
                return each.FirstAward == 1;
            }
        }

        return false;
    }

    /// <summary>
    /// Weighted pick over the current box's rows: random falls in [0, total), and each row's
    /// AwardRate is subtracted until a rate exceeds what remains. With rates 10, 30 and 60 and a
    /// random value of 25, the first row leaves 15, which is below 30, so the second row wins. Rows
    /// with rate 0 are never chosen, and with no matching rows the result is 0.
    /// </summary>
    public int GetRandomAwardsGUID()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        List<S_DrawingBoxData_Tmp> list = new List<S_DrawingBoxData_Tmp>();
        int total = 0;

        int count = GameDataDB.DrawingBoxDataDB.GetDataSize();
        GameDataDB.DrawingBoxDataDB.ResetByOrder();

        for (int i = 0; i < count; i++)
        {
            S_DrawingBoxData_Tmp each = GameDataDB.DrawingBoxDataDB.GetDataByOrder();
            if (each.DrawingBoxGUID != currData.GUID) continue;

            total += each.AwardRate;
            list.Add(each);
        }

        int random = UnityEngine.Random.Range(0, total);

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].AwardRate <= random)
            {
                random -= list[i].AwardRate;
            }
            else {
                return list[i].GUID;
            }
        }

        return 0;
    }

    /// <summary>
    /// Uniform pick among the current box's FirstAward rows; 0 when there are none.
    /// </summary>
    public int GetRandomAwardsGUIDMost()
    {
        S_DrawingBox_Tmp currData = GetCurrTmp();
        if (currData == null) return 0;

        List<int> list = new List<int>();

        int count = GameDataDB.DrawingBoxDataDB.GetDataSize();
        GameDataDB.DrawingBoxDataDB.ResetByOrder();

        for (int i = 0; i < count; i++)
        {
            S_DrawingBoxData_Tmp each = GameDataDB.DrawingBoxDataDB.GetDataByOrder();
            if (each.DrawingBoxGUID != currData.GUID) continue;
            if (each.FirstAward == 0) continue;
            list.Add(each.GUID);
        }

        if (list == null || list.Count == 0) return 0;

        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// The overflow flag and broadcast list come from the preceding OnRequireDrawDataSuccess;
    /// afterwards the list is replaced with an empty one.
    /// </summary>
    public void CloseObtainUI()
    {
        if (m_UIManager != null)
            m_UIManager.CloseObtainUI();

        if (m_UIManager != null)
        {
            m_UIManager.ResetBar(m_IsOverflow);
            m_UIManager.ResetMustTimes();
        }

        if (m_DrawingBoxDataGUID != null)
            JsonSlot_Activity.DrawingBoxRewardBroadcast(GetCurrTmp().GUID, m_DrawingBoxDataGUID.ToArray());

        m_DrawingBoxDataGUID = new List<int>();
    }

    public void MoveAvatarPositionToObtainUI(bool enter, int a)
    {
        if (m_UIManager != null)
            m_UIManager.MoveAvatarPositionToObtainUI(enter, a);
    }

    /// <summary>
    /// Server entry reply: the accumulated score is stored before OpenSystem builds the UI.
    /// </summary>
    public void OnRequireEnterDataSuccess(int score)
    {
        cumScore = score;

        SWDApplication.UniDebug(" 目前積分:" + cumScore);

        OpenSystem();
    }

    /// <summary>
    /// 投擲轉蛋活動項目是否為免費
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CanDrawingBoxFree(ENUM_DrawingBoxFreeType type)
    {
        if (type <= ENUM_DrawingBoxFreeType.ENUM_DrawingBoxFreeType_None ||
            type > ENUM_DrawingBoxFreeType.ENUM_DrawingBoxFreeType_Max)
            return false;

        return true;
    }

    /// <summary>
    /// 設定轉蛋免費倒數時間(上線時設定)
    /// </summary>
    /// <param name="nextFreeTimes">存著下次免費時間</param>
    public void SetDrawingBoxFreeAll(int[] nextFreeTimes)
    {
        // Accepted only when the array holds one value per free type; each value is seconds after
        // the current server time. For example, {0, 3600} makes slot 0 free now and slot 1 free an
        // hour later.
        if (nextFreeTimes == null)
            return;
        
        if (m_drawingBoxFreeTimes.Length != nextFreeTimes.Length)
            return;

        for (var i = 0; i < m_drawingBoxFreeTimes.Length; i++)
        {
            m_drawingBoxFreeTimes[i] = S_Tools.GetServerDateTime().AddSeconds(nextFreeTimes[i]);
        }
    }

    /// <summary>
    /// 設定轉蛋免費倒數時間(使用特定轉蛋活動時設定)
    /// </summary>
    /// <param name="DBFID">Drawing_Box_Free_Database Data ID</param>
    /// <param name="nextFreeTime">下次免費時間</param>
    public void SetDrawingBoxFree(int DBFID, int nextFreeTime)
    {
        // 依伺服器回的ID取活動轉蛋表
        S_DrawingBox_Tmp box = GameDataDB.DrawingBoxDB.GetData(DBFID);

        if (box == null)
            return;
        
        // 確認該抽獎項目是否有設免費
        if (!CanDrawingBoxFree(box.FreeType))
            return;
        // A free type maps to slot FreeType - 1, so type value 2 writes slot 1; the new time is
        // nextFreeTime seconds after the current server time.
        int comparisonNumber = (int) box.FreeType - 1;

        // 保護檢查
        if (comparisonNumber < 0 && comparisonNumber >= (int) ENUM_DrawingBoxFreeType.ENUM_DrawingBoxFreeType_Max)
            return;

        m_drawingBoxFreeTimes[comparisonNumber] = S_Tools.GetServerDateTime().AddSeconds(nextFreeTime);
    }

    /// <summary>
    /// 取該玩法免費倒數時間(GetCurrTmp()最準)
    /// </summary>
    /// <param name="DBFID">Drawing_Box_Free_Database Data ID</param>
    /// <returns>免費倒數時間</returns>
    public int GetDrawingBoxFree(int DBFID)
    {
        // Needs a current box, since box.GUID is read without a null check, but the result comes
        // only from box DBFID. Returns the seconds left until that type's free time, floored at 0:
        // a time stored 90 s ahead and queried 30 s later gives 60. Returns Int32.MaxValue when
        // the box is missing or has no free type.
        S_DrawingBox_Tmp box = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        var ABFID = box.GUID;
        
        S_DrawingBox_Tmp drawingBox = GameDataDB.DrawingBoxDB.GetData(ABFID);
        var FreeType = drawingBox.FreeType;
        
        // 依伺服器回的ID取免費抽獎表
        S_DrawingBox_Tmp DBF = GameDataDB.DrawingBoxDB.GetData(DBFID);
        if (DBF == null) return Int32.MaxValue;

        // 確認該抽獎項目是否有設免費
        if (!CanDrawingBoxFree(DBF.FreeType))
            return Int32.MaxValue;
        int comparisonNumber = (int) DBF.FreeType - 1;

        // 保護檢查
        if (comparisonNumber < 0 && comparisonNumber >= (int) ENUM_DrawingBoxFreeType.ENUM_DrawingBoxFreeType_Max)
            return Int32.MaxValue;

        var nextFreeTime = m_drawingBoxFreeTimes[comparisonNumber];
        var timeCalculate = (int) nextFreeTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;
        if (timeCalculate < 0) timeCalculate = 0;
        
        return timeCalculate;
    }

    /// <summary>
    /// Ignored when no UI is open; otherwise records the broadcast rows, the overflow flag and the
    /// new total, then plays the result.
    /// </summary>
    public void OnRequireDrawDataSuccess(int iTotalPrizePoint, ENUM_ActivityDrawingBoxCostType emType, int iRunning, int[] sDrawingBoxDataGUID, int[] sAlternates)
    {
        if (m_UIManager == null) return;

        CheckBroadcast(sDrawingBoxDataGUID);

        // Overflow compares the score before this draw plus the UI's current spend against the
        // prize point, so it must run before cumScore is overwritten with the server total; 90 +
        // 20 > 100 sets it.
        if (cumScore + m_UIManager.currSpend > GetCurrPrizePoint())
            m_IsOverflow = true;
        else
            m_IsOverflow = false;

        cumScore = iTotalPrizePoint;

        if(m_UIManager != null)
            m_UIManager.PlayObtain(sDrawingBoxDataGUID, sAlternates);
    }

    /// <summary>
    /// The flag is set even when the UI is gone, so a later CheckCurrTimeOut for this box returns
    /// true without asking the UI.
    /// </summary>
    public void OnTimeOver()
    {

        if (m_UIManager != null)
            m_UIManager.OnTimeOver();

        if (m_AllDatas == null) return;
        if (m_CurrIndex < 0 || m_CurrIndex >= m_AllDatas.Count) return;

        m_AllDatas[m_CurrIndex].serverOverTime = true;
    }

    /// <summary>
    /// Starts a fresh list for each draw, keeping only GUIDs whose data exists and has a nonzero
    /// BroadCast; a null array leaves the list empty.
    /// </summary>
    void CheckBroadcast(int[] sDrawingBoxDataGUID)
    {
        m_DrawingBoxDataGUID = new List<int>();
        if (sDrawingBoxDataGUID == null) return;

        for (int i = 0; i < sDrawingBoxDataGUID.Length; i++)
        {
            S_DrawingBoxData_Tmp data = GameDataDB.DrawingBoxDataDB.GetData(sDrawingBoxDataGUID[i]);
            if (data == null) continue;
            if (data.BroadCast == 0) continue;

            m_DrawingBoxDataGUID.Add(sDrawingBoxDataGUID[i]);
        }
    }

    /// <summary>
    /// Finds the single-draw box object by name in the scene and refreshes its cost; does nothing
    /// if the object is absent.
    /// </summary>
    public void ResetLottery()
    {
        GameObject SwitchBox1 = GameObject.Find("SwitchBox_1_Once");
        if (SwitchBox1 != null)
        {
            DrawingBoxLottery = SwitchBox1.GetComponent<DrawingBox_Lottery>();
            DrawingBoxLottery.SetCost();
        }
        else
            return;
    }

    /// <summary>
    /// Pairs a box template with the flag OnTimeOver sets; only a new list from SetAllTmps starts
    /// it false again.
    /// </summary>
    public class EachData
    {
        public S_DrawingBox_Tmp drawingBoxTmp;
        public bool serverOverTime;
    }
}
