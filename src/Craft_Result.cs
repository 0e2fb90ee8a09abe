/*
 * Shows the crafting result popup. OpenUI fills in the name, experience, icon and count through
 * the group handler, plays the listened animation if there is one, and then fades in the info
 * panel. Clicking fades the panel out, runs the stored callback and destroys this object. A null
 * handler runs the callback at once without showing anything.
 */
using UnityEngine;

public class Craft_Result : MonoBehaviour {

    [SerializeField]
    AnimationListen m_AnimListen = null;

    [SerializeField]
    UILabel m_UILabItemName = null;

    [SerializeField]
    UILabel m_UILabExp = null;

    [SerializeField]
    UISprite m_UISprICON = null;

    [SerializeField]
    UILabel[] m_UILabCounts = null;

    Callback m_Callback;

    /// <summary>
    /// 資訊介面物件
    /// </summary>
    [SerializeField]
    GameObject m_InforUI = null;

    /// <summary>
    /// 開啟介面
    /// </summary>
    /// <param name="ieType"></param>
    /// <param name="itemGUID"></param>
    /// <param name="exp"></param>
    /// <param name="count"></param>
    /// <param name="handler"></param>
    /// <param name="callback"></param>
    public void OpenUI(ENUM_DrawingBoxDataAwardType ieType, int itemGUID, int exp, int count,IGroupHandler handler, Callback callback) {
        // Stored before the handler check, so the null-handler path can still report the close.
        m_Callback = callback;
        //若群組處理概念物件為空值，等同為關閉社群手工製造介面
        if (handler == null) {
            SWDApplication.UniWarningDebug("ERROR:設置道具顯示失敗，群組處理實例空值!");
            //執行社群手工製造的關閉介面的回傳函式
            if (m_Callback != null) { m_Callback(); }
            return;
        }
        //設置道具名稱
        SetItemName(handler.GetItemName(ieType, itemGUID));
        //設置道具經驗值
        SetExp(exp);
        //設置道具圖片
        handler.SetItemUI(ieType, itemGUID, m_UISprICON);
        //設置道具數量
        SetCount(count);
        // The panel fades in when the animation reports that it has finished; without an
        // AnimationListen, it fades in immediately.
        if (m_AnimListen != null) {
            m_AnimListen.Listen(OnOnShowFinished);
            m_AnimListen.gameObject.SetActive(true);
        } else {
            OnOnShowFinished();
        }
    }

    /// <summary>
    /// 開啟介面動畫結束
    /// </summary>
    private void OnOnShowFinished() {
        UIFade.FadeInFadeOut(m_InforUI, null, null, null, true);
    }

    /// <summary>
    /// 設置道具名稱
    /// </summary>
    /// <param name="itemName"></param>
    void SetItemName(string itemName) {
        if (m_UILabItemName != null) {
            m_UILabItemName.text = itemName;
        }
    }

    /// <summary>
    /// 設置道具經驗值
    /// </summary>
    /// <param name="exp"></param>
    void SetExp(int exp) {
        if (m_UILabExp != null) {
            m_UILabExp.text = exp.ToString();
        }
    }

    /// <summary>
    /// 設置道具數量
    /// </summary>
    /// <param name="count"></param>
    void SetCount(int count) {
        if (m_UILabCounts == null) { return; }
        // Every assigned count label shows the same number; null entries are skipped.
        for (int i = 0; i < m_UILabCounts.Length; i++) {
            if (m_UILabCounts[i] != null) {
                m_UILabCounts[i].text = count.ToString();
            }
        }
    }

    /// <summary>
    /// 點擊關閉介面
    /// </summary>
    public void OnClick() {
        // The callback and the destroy happen only after this fade-out ends, with the callback
        // running first.
        UIFade.FadeOutFadeIn(m_InforUI, null, OnCloseFinished, null, 0f, true);
    }

    /// <summary>
    /// 關閉介面動畫結束
    /// </summary>
    /// <param name="obj"></param>
    void OnCloseFinished(object obj) {
        //執行社群手工製造的關閉介面的回傳函式
        if (m_Callback != null) { m_Callback(); }
        //刪除此物件
        if (this != null) { Destroy(gameObject); }
    }
}
