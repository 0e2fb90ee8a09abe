/*
 * Runs the gift-box pick. Each box reports its clicks to OnClickBox, which checks the role's
 * diamonds against the fan-event system's opening price and then either asks for confirmation or
 * posts the selection straight away. Later OnGiftSelectSuccess arrives with the result and opens
 * the box picked earlier; m_SelectIndex carries that choice across the round trip. The flow then
 * shows a message about the received item, marks matching rewards as got, and finally reveals the
 * spend tip, the return button and the prices of the remaining boxes. SetReward fills the reward
 * strip from a fan-event template beforehand.
 */
using UnityEngine;

public class FansEventUI_GiftSelect : MonoBehaviour
{
    /// <summary>
    /// Set on every click and read only when the success callback arrives. A second click before
    /// that callback therefore changes which box opens.
    /// </summary>
    int m_SelectIndex;//選擇的Box編號
    [SerializeField]
    GameObject m_BoxsGO;
    [SerializeField]
    FansEventUI_GiftSelectBox[] m_AllBoxs;
    [SerializeField]
    UITweener m_Tween;
    [SerializeField]
    GameObject m_SpendTipGO;
    [SerializeField]
    GameObject m_ReturnButtonGO;
    [SerializeField]
    GameObject m_CheckBoxGO;
    [SerializeField]
    UILabel m_UILabCheckBoxText;
    [SerializeField]
    GameObject m_CheckBoxMaskGO;
    [SerializeField]
    FansEventUI_GiftSelectReward[] m_AllRewards;

    int m_CurrViews;//收禮數
    int m_CurrItemGUID;//領取道具
    int m_CurrItemCount;//領取道具數量

    void Awake()
    {
        SWDApplication.instance.fansEventSystem.SetGiftSelect(this);

        if (m_AllBoxs != null)
        {
            for (int i = 0; i < m_AllBoxs.Length; i++)
            {
                if (m_AllBoxs[i] != null)
                {
                    // Each box gets its array position as its index, so the index passed back to
                    // OnClickBox addresses m_AllBoxs directly. All boxes show the same defined
                    // diamond price.
                    m_AllBoxs[i].SetInfor(i,SentenceManager.GetDefineValueInt(2203),OnClickBox);
                }
            }
        }
    }

    /// <summary>
    /// 設置獎品
    /// </summary>
    public void SetReward(int GUID)
    {
        if (m_AllRewards != null)
        {
            S_FansEvent_Tmp clsData = GameDataDB.FansEventDB.GetData(GUID);

            if (clsData == null)
            {
                SWDApplication.UniWarningDebug("找不到樣版粉絲事件，樣版編號:" + SWDApplication.instance.fansEventSystem.currFocusGUID);
                return;
            }
            // The template's four item slots are read into parallel arrays, which are paired with
            // m_AllRewards by position.
            int[] itemGUIDs = new int[] { clsData.ItemGUID_0,clsData.ItemGUID_1,clsData.ItemGUID_2,clsData.ItemGUID_3 };
            int[] counts = new int[] { clsData.ItemCount_0, clsData.ItemCount_1, clsData.ItemCount_2, clsData.ItemCount_3 };
            if (clsData != null)
            {
                for (int i = 0; i < m_AllRewards.Length; i++)
                {
                    S_Item_Tmp tmpItem = GameDataDB.ItemDB.GetData(itemGUIDs[i]);

                    // A slot whose item is not found is skipped and keeps whatever that reward
                    // showed before.
                    if (tmpItem == null)
                    { continue; }
                    
                    ItemShowTip.SetItemShowTipComponent(m_AllRewards[i].gameObject, tmpItem.GUID, new Vector3(112, 112));

                    UIAtlas atlas = ResourceManager.Instance.GetUI(tmpItem.IconAtlas);

                    ItemExplainButton explainButton = m_AllRewards[i].gameObject.AddComponent<ItemExplainButton>();

                    if (explainButton != null)
                    {
                        explainButton.SetData(itemGUIDs[i], ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                    }

                    m_AllRewards[i].GUID = itemGUIDs[i];
                    // Resets the got state so SetGot can mark this reward again after a new pick.
                    m_AllRewards[i].got = false;
                    m_AllRewards[i].SetIcon(tmpItem.IconSprite, atlas);

                    m_AllRewards[i].SetCount(counts[i]);

                    m_AllRewards[i].SetGotSwitch(false);
                }
            }
        }
    }

    /// <summary>
    /// 開小箱
    /// </summary>
    public void OpenBoxs(float startDelay)
    {
        if (m_Tween != null)
        {
            // startDelay replaces any delay already set on the tween.
            m_Tween.delay = startDelay;
        }

        UIFade.FadeInFadeOut(m_BoxsGO, null, null, null, true);
    }

    /// <summary>
    /// 點擊小箱回調
    /// </summary>
    /// <param name="index"></param>
    void OnClickBox(int index)
    {
        m_SelectIndex = index;
        int keyDiamond = SWDApplication.instance.fansEventSystem.GetOpenGiftDiamond();
        // With too few diamonds, the shortage window opens and nothing is posted. m_SelectIndex
        // has still been updated.
        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < keyDiamond)
        {
            SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
            return;
        }
        string keyTip = string.Format(SentenceManager.GetSystemSentence(4514), keyDiamond);
        SetCheckBoxText(keyTip);
        // A price of 0 skips the confirmation and posts at once. Otherwise the dialog and its mask
        // fade in, with the confirmation text already filled in.
        if (keyDiamond > 0)
        {
            UIFade.FadeInFadeOut(new GameObject[] { m_CheckBoxGO, m_CheckBoxMaskGO }, null, null, null, true);
        }
        else
        {
            PostSelect();
        }
    }

    /// <summary>
    /// 設置詢問文字
    /// </summary>
    /// <param name="text"></param>
    private void SetCheckBoxText(string text)
    {
        if (m_UILabCheckBoxText != null)
        {
            m_UILabCheckBoxText.text = text;
        }
    }

    /// <summary>
    /// 鑽石消耗確認，點擊確定
    /// </summary>
    public void OnClickCheckBox_Yes()
    {
        // Differs from OnClickCheckBox_No only in passing true instead of false.
        // OnCheckBoxFinished casts its object argument to bool and posts the selection only when
        // it is true.
        UIFade.FadeOutFadeIn(new GameObject[] { m_CheckBoxGO }, null, OnCheckBoxFinished, true, 0f, true);
    }

    /// <summary>
    /// 鑽石消耗確認，點擊取消
    /// </summary>
    public void OnClickCheckBox_No()
    {
        UIFade.FadeOutFadeIn(new GameObject[] { m_CheckBoxGO }, null, OnCheckBoxFinished, false, 0f, true);
    }

    private void OnCheckBoxFinished(object obj)
    {
        if (m_CheckBoxMaskGO != null)
        {
            // The mask is hidden on both Yes and No, so the screen is usable again after a cancel.
            m_CheckBoxMaskGO.SetActive(false);
        }

        if ((bool)obj)
        {
            PostSelect();
        }
    }

    private void PostSelect()
    {
        // Only the request goes out here; the box is not opened until OnGiftSelectSuccess is
        // called.
        SWDApplication.instance.fansEventSystem.PostSelectGift();
    }

    /// <summary>
    /// 選禮成功
    /// </summary>
    /// <param name="views"></param>
    /// <param name="itemGUID"></param>
    /// <param name="count"></param>
    public void OnGiftSelectSuccess(int views, int itemGUID, int count)
    {

        // Stored for OnOpened, which runs during the OpenBox call below.
        m_CurrViews = views;
        m_CurrItemGUID = itemGUID;
        m_CurrItemCount = count;

        // Indexes come from the array positions assigned in Awake, so a click always leaves an
        // index inside the array.
        if (m_AllBoxs != null && m_SelectIndex < m_AllBoxs.Length)
        {
            // OpenBox calls OnOpened synchronously. The message and SetGot therefore run before
            // SpendSwitch hides this box's price label, which is now in the opened state.
            m_AllBoxs[m_SelectIndex].OpenBox(0, OnOpened);
            m_AllBoxs[m_SelectIndex].SpendSwitch();
        }
    }

    private void OnOpened(int index)
    {
        S_Item_Tmp tmpItem = GameDataDB.ItemDB.GetData(m_CurrItemGUID);
        if (tmpItem == null)
        {
            // An unknown item skips the message and goes straight to the final reveal.
            OnMessageFinished(null);
            return;
        }
        string keyMsg = "";
        // Zero views selects the template without a view count; any other value uses the template
        // that also prints the views. Counts below 1 print as 1, so a count of 0 shows 1.
        if (m_CurrViews==0)
        {
            keyMsg = string.Format(SentenceManager.GetSystemSentence(4527),tmpItem.Name,Mathf.Max(m_CurrItemCount,1));
        }
        else{
             keyMsg = string.Format(SentenceManager.GetSystemSentence(4526),m_CurrViews,tmpItem.Name,Mathf.Max(m_CurrItemCount,1));
        }

        // OnMessageFinished is passed as the message's completion callback, while SetGot runs
        // right after this call returns.
        SWDApplication.instance.ShowAbilityChange(keyMsg, OnMessageFinished, null);
        SetGot();
    }

    /// <summary>
    /// 設置道具為已得
    /// </summary>
    private void SetGot()
    {
        if (m_AllRewards == null)
        { return; }

        for (int i = 0; i < m_AllRewards.Length; i++)
        {
            if (m_AllRewards[i].got)
            {
                continue;
            }
            // Every reward with the same item id gets its got marker, not just the first one.
            if (m_AllRewards[i].GUID == m_CurrItemGUID)
            {
                m_AllRewards[i].SetGotSwitch(true);
            }
        }
    }

    private void OnMessageFinished(object obj)
    {
        if (m_SpendTipGO != null)
        {
            m_SpendTipGO.SetActive(true);
        }

        if (m_ReturnButtonGO != null)
        {
            m_ReturnButtonGO.SetActive(true);
        }

        if (m_AllBoxs != null)
        {
            for (int i = 0; i < m_AllBoxs.Length; i++)
            {
                if (m_AllBoxs[i] != null)
                {
                    // SpendSwitch shows the price on boxes that are still closed and hides it on
                    // opened ones.
                    m_AllBoxs[i].SpendSwitch();
                }
            }
        }
    }

    /// <summary>
    /// 點取消結束視窗
    /// </summary>
    public void OnClickReturn()
    {
        SWDApplication.instance.fansEventSystem.FinishScene();
    }
}
