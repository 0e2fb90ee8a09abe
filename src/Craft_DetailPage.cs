/*
 * Shows one craft recipe's detail page and lets the player pick an amount and confirm it. OpenPage
 * loads the recipe by GUID, picks an IGroupHandler from its RecipeType, and fills the execute
 * button, the fixed UI and the count UI before fading in. The +1 and −1 buttons change
 * m_MakingAmount only when the handler's CheckAddStatus or CheckLessStatus allows it, and every
 * change goes through ResetCountUI so the labels, the spend and the button colliders stay in step.
 * Execute re-checks the make status and the handler's maximum amount, then opens a Select check
 * box. Its OnDecide compares the total cost with the role's money, diamonds or AP before passing
 * the amount to CraftUIManager.PostCrafte.
 */
using UnityEngine;

public class Craft_DetailPage : MonoBehaviour {

    /// <summary>
    /// 製造數量Label
    /// </summary>
    [SerializeField]
    UILabel m_UILabMakingAmount = null;

    /// <summary>
    /// 減一按鈕判定
    /// </summary>
    [SerializeField]
    Collider m_CoerLess = null;

    /// <summary>
    /// 加一按鈕判定
    /// </summary>
    [SerializeField]
    Collider m_CoerAdd = null;

    /// <summary>
    /// 製造的數量
    /// </summary>
    int m_MakingAmount = 0;

    /// <summary>
    /// 執行按鈕判定
    /// </summary>
    [SerializeField]
    Collider m_CoerExecute = null;

    /// <summary>
    /// 執行按鈕介面物件
    /// </summary>
    [SerializeField]
    GameObject[] m_ExecuteGOs = null;

    /// <summary>
    /// 執行按鈕文字Label
    /// </summary>
    [SerializeField]
    UILabel m_UILabExecute = null;

    /// <summary>
    /// 花費數量Label
    /// </summary>
    [SerializeField]
    UILabel m_UILabSpend = null;

    /// <summary>
    /// 花費Item組
    /// </summary>
    [SerializeField]
    GameObject[] m_SpendGOs = null;

    /// <summary>
    /// 道具盒管理
    /// </summary>
    [SerializeField]
    Craft_DetailPageBoxManager m_BoxManager = null;

    /// <summary>
    /// 說明元件
    /// </summary>
    [SerializeField]
    Craft_DetailPage_Remark m_Remark = null;

    /// <summary>
    /// Recipe loaded by OpenPage. The count, spend, execute and confirm paths all read it without a
    /// null check, so they expect OpenPage to have completed first.
    /// </summary>
    S_Craft_Tmp m_CraftTmp = null;
    /// <summary>
    /// Chosen from RecipeType in OpenPage. It answers the add, less and make checks and gives the
    /// maximum amount for the current recipe.
    /// </summary>
    IGroupHandler m_GroupHandler = null;

    /// <summary>
    /// 點擊製作的回調
    /// </summary>
    Callback<int> m_Callback;

    /// <summary>
    /// UI管理實例
    /// </summary>
    CraftUIManager m_UIManager = null;

    /// <summary>
    /// 設置製造數量
    /// </summary>
    /// <param name="amount"></param>
    void SetMakeCount(int amount) {
        // A missing label is skipped silently. Unload passes 0 here to blank the count.
        if (m_UILabMakingAmount != null) {
            m_UILabMakingAmount.text = amount.ToString();
        }
    }

    #region 增減數量按鈕啟動開關

    /// <summary>
    /// 減按鈕啟動開關
    /// </summary>
    /// <param name="enable"></param>
    void LessButtobEnable(bool enable) {
        // ResetCountUI calls this with the handler's CheckLessStatus result, so the −1 collider is
        // enabled only while a decrement would be accepted.
        if (m_CoerLess == null) { return; }
        m_CoerLess.enabled = enable;
        //啟動子件的判定，因為其子件有使用UIPlaySound，設置Collider關閉時，UIPlaySound.OnHover內函數停在MonoBehaviour.enabled  = false，
        //故重新開關其子件來回復UIPlaySound的enable。
        m_CoerLess.gameObject.SetActive(false);
        m_CoerLess.gameObject.SetActive(true);
    }

    /// <summary>
    /// 加按鈕啟動開關
    /// </summary>
    /// <param name="enable"></param>
    void AddButtobEnable(bool enable) {
        // Mirror of LessButtobEnable for the +1 button, driven by CheckAddStatus.
        if (m_CoerAdd == null) { return; }
        m_CoerAdd.enabled = enable;
        //啟動子件的判定，因為其子件有使用UIPlaySound，設置Collider關閉時，UIPlaySound.OnHover內函數停在MonoBehaviour.enabled  = false，
        //故重新開關其子件來回復UIPlaySound的enable。
        m_CoerAdd.gameObject.SetActive(false);
        m_CoerAdd.gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// 點擊加一
    /// </summary>
    public void OnClickAdd() {
        //檢查增數狀態
        if (!m_GroupHandler.CheckAddStatus(m_CraftTmp, m_MakingAmount)) {
            // A refused increment leaves m_MakingAmount and all count UI unchanged.
            SWDApplication.UniWarningDebug("ERROR:無法再加一個!");
            return;
        }
        // Each change is followed by ResetCountUI, which recomputes the box counts and the spend
        // and re-enables the buttons; for example, going from 2 to 3 shows CostCurrencyValue × 3.
        m_MakingAmount++;
        ResetCountUI();
    }

    /// <summary>
    /// 點擊減一
    /// </summary>
    public void OnClickLess() {
        //檢查減數狀態
        if (!m_GroupHandler.CheckLessStatus(m_CraftTmp,m_MakingAmount)) {
            // A refused decrement leaves the amount unchanged; the handler alone decides the lower
            // bound.
            SWDApplication.UniWarningDebug("ERROR:無法再減一個!");
            return;
        }
        // OnClickExecute returns early at amount 0, so a decrement to 0, if the handler allows it,
        // makes execute do nothing.
        m_MakingAmount--;
        ResetCountUI();
    }

    #region 執行按鈕狀態做使用者介面

    /// <summary>
    /// 設置執行按鈕狀態
    /// </summary>
    /// <param name="status"></param>
    void SetExecuteButtonStatus(CraftSystem.ENUM_MakeStatus status) {
        // fool becomes true only for Allow. It drives both the execute background and the execute
        // collider, so every other status shows its text on a disabled button.
        bool fool = false;
        string text = string.Empty;
        // A status not listed here leaves the text empty and the button disabled.
        switch (status) {
            case CraftSystem.ENUM_MakeStatus.Allow: {//允許
                    fool = true;
                    text = SentenceManager.GetSystemSentence(29010);
                    break;
                }
            case CraftSystem.ENUM_MakeStatus.Already: {//已經完成
                    text = SentenceManager.GetSystemSentence(29008);
                    break;
                }
            case CraftSystem.ENUM_MakeStatus.Immature: {//未解鎖
                    text = SentenceManager.GetSystemSentence(29011);
                    break;
                }
            case CraftSystem.ENUM_MakeStatus.Shortage: {//材料不足
                    text = SentenceManager.GetSystemSentence(29009);
                    break;
                }
        }
        SetExecuteButtonText(text);
        SetExecuteButtonBG(fool);
        SetButtonEnable(fool);
    }

    /// <summary>
    /// 設置執行按鈕狀態(特例)
    /// </summary>
    void SetExecuteButtonStatus_Special() {
        // Same sentence as the Allow case, but with a disabled background and collider, and with
        // +1 and −1 also disabled. It is used when the maximum amount has dropped to zero and by
        // Unload.
        SetExecuteButtonText(SentenceManager.GetSystemSentence(29010));
        SetExecuteButtonBG(false);
        SetButtonEnable(false);
        LessButtobEnable(false);
        AddButtobEnable(false);
    }

    /// <summary>
    /// 設置執行按鈕的文字
    /// </summary>
    /// <param name="text"></param>
    void SetExecuteButtonText(string text) {
        if (m_UILabExecute != null) {
            m_UILabExecute.text = text;
        }
    }

    /// <summary>
    /// 設置執行按鈕的底圖
    /// </summary>
    /// <param name="enable"></param>
    void SetExecuteButtonBG(bool enable) {
        // Index 0 is the disabled look and index 1 the enabled look; exactly one of them is active
        // after the call.
        if (m_ExecuteGOs == null || m_ExecuteGOs.Length < 2) {
            SWDApplication.UniWarningDebug("ERROR:設置執行按鈕的底圖失敗，");
            return;
        }
        m_ExecuteGOs[0].SetActive(!enable);
        m_ExecuteGOs[1].SetActive(enable);
    }

    /// <summary>
    /// 設置按鈕啟動
    /// </summary>
    /// <param name="enable"></param>
    void SetButtonEnable(bool enable) {
        // Only the collider is toggled; the look is handled separately by SetExecuteButtonBG.
        if (m_CoerExecute != null) {
            m_CoerExecute.enabled = enable;
        }
    }

    #endregion

    /// <summary>
    /// 點擊執行
    /// </summary>
    public void OnClickExecute() {
        //如果數量為0，終止
        if (m_MakingAmount == 0) { return; }
        //檢查可製造狀態
        CraftSystem.ENUM_MakeStatus status = m_GroupHandler.CheckMakeStatus(m_CraftTmp, m_MakingAmount);
        // The status is re-checked with the current amount, because the status shown at open was
        // computed for amount 1.
        if (status != CraftSystem.ENUM_MakeStatus.Allow) { return; }
        //檢查最大可製造範圍
        int maxAmount = m_GroupHandler.CheckMaxAmountRange(m_CraftTmp, m_MakingAmount);
        // If the chosen amount now exceeds what the handler allows, it is clamped and the player
        // is informed instead of crafting. For example, amount 5 with a maximum of 3 becomes 3 and
        // a notice opens; a maximum of 0 also locks the page.
        if (m_MakingAmount > maxAmount) {
            m_MakingAmount = maxAmount;
            // ResetCountUI runs before SetExecuteButtonStatus_Special below, so in the zero case
            // the +1 and −1 buttons that Special disables stay disabled.
            ResetCountUI();
            if (m_MakingAmount > 0) {
                //開啟確認視窗
                m_UIManager.OpenCheckBox(Craft_CheckBox.EMode.Check, SentenceManager.GetSystemSentence(29012), null);
            } else {
                //設置執行按鈕無法作用
                SetExecuteButtonStatus_Special();
                //開啟確認視窗
                m_UIManager.OpenCheckBox(Craft_CheckBox.EMode.Check, SentenceManager.GetSystemSentence(29013), null);
            }
            // Nothing is crafted on this path; the player must press execute again with the
            // clamped amount.
            return;
        }
        string costType = string.Empty;
        // Codes -2, -1 and -3 each pick a system sentence for the currency name. Any other code
        // leaves the name empty.
        switch (m_CraftTmp.CostCurrencyType) {
            case -2: { costType = SentenceManager.GetSystemSentence(4); break; }
            case -1: { costType = SentenceManager.GetSystemSentence(5); break; }
            case -3: { costType = SentenceManager.GetSystemSentence(6); break; }
        }
        // The confirmation text gets the currency name and the total cost; for example,
        // CostCurrencyValue 100 × amount 3 shows 300.
        string text = string.Format(SentenceManager.GetSystemSentence(29014),
            costType, m_CraftTmp.CostCurrencyValue * m_MakingAmount);

        //開啟確認視窗
        m_UIManager.OpenCheckBox(Craft_CheckBox.EMode.Select, text, OnDecide);
    }

    /// <summary>
    /// CheckBox的確認
    /// </summary>
    /// <param name="select"></param>
    void OnDecide(bool select) {
        //當設置為取消時，終止函式
        if (!select) { return; }

        //檢查貨幣是否足夠
        int pay = m_CraftTmp.CostCurrencyValue * m_MakingAmount;
        // The total is recomputed from the current amount. If the role holds less than that amount
        // of the matching currency, the store's shortage window opens and crafting stops. Codes
        // outside -2, -1 and -3 skip this check.
        switch (m_CraftTmp.CostCurrencyType) {
            case -2: {//出Shortage Window補充金幣
                    if (SWDApplication.instance.roleSystem.GetRole_Money() < pay) {
                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore, 0);
                        return;
                    }
                } break;
            case -1: {//出Shortage Window補充鑽石
                    if (SWDApplication.instance.roleSystem.GetRole_Diamond() < pay) {
                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
                        return;
                    } 
                } break;
            case -3: {//出Shortage Window補充行動力
                    if (SWDApplication.instance.roleSystem.GetRole_AP() < pay) {
                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.ActionPointStore, 0);
                        return;
                    }
                } break;
        }
        //回傳開始製造
        if (m_UIManager != null) {
             // Reached only after a confirm that passed the currency check; the manager receives
             // just the amount.
             m_UIManager.PostCrafte(m_MakingAmount);
        }
    }
    #region 花費道具，貨幣種類

    /// <summary>
    /// 設置花費的種類
    /// </summary>
    /// <param name="type"></param>
    void SetSpendType(int type) {
        // Expects three icons, ordered for codes -3, -2 and -1. A code outside these hides all
        // three.
        if (m_SpendGOs == null || m_SpendGOs.Length < 3) {
            SWDApplication.UniWarningDebug("ERROR:設置花費幣別失敗，未正確設置花費圖標介面物件參照!");
            return;
        }
        m_SpendGOs[0].SetActive(type == -3);
        m_SpendGOs[1].SetActive(type == -2);
        m_SpendGOs[2].SetActive(type == -1);
    }

    /// <summary>
    /// 設置花費數量
    /// </summary>
    /// <param name="spend"></param>
    void SetSpend(int spend) {
        if (m_UILabSpend != null) {
            m_UILabSpend.text = spend.ToString();
        }
    }

    #endregion

    #region 說明元件

    /// <summary>
    /// 設置元件內容
    /// </summary>
    /// <param name="box"></param>
    void SetRemark( Craft_DetailPage_BoxBase box) {
        if (m_Remark == null) {
            SWDApplication.UniWarningDebug("ERROR:設置說明失敗，參照實例空值!");
            return;
        }
        // The remark component decides what to show from the clicked product box.
        m_Remark.SetData(box);
    }

    /// <summary>
    /// 清除說明元件
    /// </summary>
    void ClearRemark() {
        m_Remark.Clear();
    }

    #endregion

    /// <summary>
    /// 開啟此介面
    /// </summary>
    public void OpenPage(int GUID,CraftUIManager uiManager) {
        //設置UI管理
        m_UIManager = uiManager;
        //設置手工樣版
        m_CraftTmp = GameDataDB.CraftDB.GetData(GUID);
        // An unknown GUID closes the whole UI through the manager rather than showing an empty
        // page.
        if (m_CraftTmp == null) {
            SWDApplication.UniWarningDebug("ERROR:找不到手工樣版，編號:" + GUID);
            //關閉自己
            if (m_UIManager != null) { m_UIManager.OpenUI(false); }
            return;
        }

        //額外的檢測程式碼 begin///////////////////////////////////////////////////////////////////

        if (m_CraftTmp.CostCurrencyType == 0) {//設置預設幣別
            m_CraftTmp.CostCurrencyType = -2;//系統常數，-2代表系統金幣
            m_CraftTmp.CostCurrencyValue = 0;
        }

        //額外的檢測程式碼 end/////////////////////////////////////////////////////////////////////

        //設置道具盒管理
        if (m_BoxManager != null) {
            // Box clicks are routed back to OnClickBox.
            m_BoxManager.SetCallBack(OnClickBox);
        }
        //設置群組處理實例物件
        switch (m_CraftTmp.RecipeType) {
            case ENUM_CraftGroup.ENUM_CraftGroup_Item: {//道具
                    m_GroupHandler = new GroupHandler_Item();
                    break;
                }
            case ENUM_CraftGroup.ENUM_CraftGroup_Clothes: {//服裝
                    m_GroupHandler = new GroupHandler_Clothes();
                    break;
                }
            case ENUM_CraftGroup.ENUM_CraftGroup_Furniture: {//家具
                    m_GroupHandler = new GroupHandler_Furniture();
                    break;
                }
            case ENUM_CraftGroup.ENUM_CraftGroup_Activity: {//活動
                    m_GroupHandler = new GroupHandler_Activity();
                    break;
                }
        }

        if (m_GroupHandler == null) {
            SWDApplication.UniWarningDebug("ERROR:未實作類別:" + m_CraftTmp.RecipeType);
            //關閉自己
            if (m_UIManager != null) { m_UIManager.OpenUI(false); }
            return;
        }

        //處理流程 begin///////////////////////////////////////
        //製造狀態檢查
        CraftSystem.ENUM_MakeStatus status = m_GroupHandler.CheckMakeStatus(m_CraftTmp, 1);
        // Checked for a single unit. Immature closes the page without showing it; any other status
        // opens the page with the execute button set to match.
        if (status == CraftSystem.ENUM_MakeStatus.Immature) {
            //關閉自己
            if (m_UIManager != null) { m_UIManager.OpenUI(false); }
            return;
        }

        // The return button stays hidden until OnFadeInFinished, so it cannot be pressed while the
        // page is fading in.
        ReturnButtonSwitch(false);

        //設置執行按鈕狀態
        SetExecuteButtonStatus(status);        
        //設置固定UI
        SetFixedUI(m_CraftTmp, m_GroupHandler);        
        //設置計算
        m_MakingAmount = 1;
        //設置計數UI
        ResetCountUI();
        //處理流程 end///////////////////////////////////////

        UIFade.FadeInFadeOut(gameObject,null,OnFadeInFinished,null,true);
    }

    /// <summary>
    /// Fade-in completion callback; it shows the return button again.
    /// </summary>
    void OnFadeInFinished(object obj) {
        ReturnButtonSwitch(true);
    }

    /// <summary>
    /// 重設計數UI
    /// </summary>
    void ResetCountUI() {
        //設置變動的UI
        SetCountUI(m_CraftTmp, m_MakingAmount);

        //設置加減按鈕狀態
        LessButtobEnable(m_GroupHandler.CheckLessStatus(m_CraftTmp, m_MakingAmount));
        // Both buttons are re-evaluated on every count change, including the initial amount of 1
        // set by OpenPage.
        AddButtobEnable(m_GroupHandler.CheckAddStatus(m_CraftTmp, m_MakingAmount));
    }

    /// <summary>
    /// 點擊Box的動作
    /// </summary>
    /// <param name="box"></param>
    void OnClickBox(Craft_DetailPage_BoxBase box) {
        // Product boxes show their remark on this page. Other boxes open the shared item
        // explanation using the box's GUID and awardType.
        if (box == null) { return; }
        if (box.boxType == Craft_DetailPage_BoxBase.ENUM_Type.Product) {//產出道具
            SetRemark(box);
        } else {
            //開啟道具介面
            SWDApplication.instance.ShowItemExplain(box.GUID,box.awardType);
        }        
    }

    /// <summary>
    /// 設置固定Craft介面
    /// </summary>
    /// <param name="craftTmp"></param>
    /// <param name="groupHandler"></param>
    void SetFixedUI(S_Craft_Tmp craftTmp, IGroupHandler groupHandler) {
        //設置盒子管理
        if (m_BoxManager != null) {
            // The box manager builds its boxes from the recipe and the handler once per OpenPage;
            // only the counts change afterwards.
            m_BoxManager.SetBaseUI(craftTmp, groupHandler);
        }
        //設置花費的種類
        SetSpendType(craftTmp.CostCurrencyType);
    }

    /// <summary>
    /// 設置計數Craft介面
    /// </summary>
    /// <param name="craftTmp"></param>
    /// <param name="amount"></param>
    void SetCountUI(S_Craft_Tmp craftTmp, int amount) {
        //設置盒子管理
        if (m_BoxManager != null) {
            // The boxes refresh for the amount, and the spend label shows CostCurrencyValue ×
            // amount; for example, 50 × 4 shows 200.
            m_BoxManager.SetCountUI(craftTmp, amount);
        }
        //設置製造的數量數字
        SetMakeCount(amount);
        //設置花費的貨幣數量
        SetSpend(craftTmp.CostCurrencyValue * amount);
    }
    /// <summary>
    /// 點擊返回
    /// </summary>
    public void OnClickReturn() {
        ReturnPage();
    }
    void ReturnPage() {
        // Hiding the return button first means a second return cannot be started during the
        // fade-out.
        ReturnButtonSwitch(false);
        UIFade.FadeOutFadeIn(gameObject, null, OnReturnFadeOutFinished, null, 0f, true);
    }

    /// <summary>
    /// After the fade-out, the page closes through the manager and then resets its widgets.
    /// </summary>
    void OnReturnFadeOutFinished(object obj) {
        //關閉自己
        if (m_UIManager != null) { m_UIManager.OpenUI(false); }
        //卸除參數
        Unload();
    }

    /// <summary>
    /// Fades out without closing through the manager or unloading; the caller's onFinished decides
    /// what happens next.
    /// </summary>
    public void ClosePage(UIFade.OnFadeEndHandler onFinished) {
        ReturnButtonSwitch(false);
        UIFade.FadeOutFadeIn(gameObject, null, onFinished, null, 0f, true);
    }

    void Unload() {
        // Resets only the widgets. m_MakingAmount, m_CraftTmp and m_GroupHandler keep their values
        // until the next OpenPage replaces them.
        SetMakeCount(0);
        LessButtobEnable(false);
        AddButtobEnable(false);
        SetExecuteButtonStatus_Special();
        SetSpend(0);
        ClearRemark();
        //設置盒子管理
        if (m_BoxManager != null) {
            m_BoxManager.Clear();
        }
    }

    /// <summary>
    /// Shown only between a finished fade-in and the start of any fade-out.
    /// </summary>
    [SerializeField]
    GameObject m_ReturnGO = null;
    /// <summary>
    /// 設置回到與右下角按鈕的開關
    /// </summary>
    /// <param name="sw"></param>
    void ReturnButtonSwitch(bool sw) {
        if (m_ReturnGO != null) {
            m_ReturnGO.SetActive(sw);
        }
    }
}
