/*
 * Drives the crafting screen: a row of group tabs on the left, a grid of recipe boxes built from
 * the selected tab's list, a detail page, and a post-craft animation sequence. OpenUI refreshes
 * the level and exp display and focuses a group tab, handing it CreateBox as its callback;
 * CreateBox lays out the boxes and fades the formula page in. Clicking a box sends its GUID to
 * GoToDetail, PostCrafte sends the craft request, and OnMakeSuccess starts the animation UI. After
 * that, Update and a chain of callbacks step through the result panel and an optional level-up
 * popup, then back to OpenUI(true). m_IsButtonEnable drops clicks from each focus change until
 * FadeFinish or OpenUI sets it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 合成介面
/// </summary>
public class CraftUIManager : MonoBehaviour {
    /// <summary>
    /// 父物件
    /// </summary>
    [SerializeField]
    private GameObject m_CraftBoxPerent = null;
    /// <summary>
    /// 合成頁面
    /// </summary>
    [SerializeField]
    private GameObject m_FornulaPage = null;
    /// <summary>
    /// 圖鑑分類按鈕
    /// </summary>
    [SerializeField]
    private Craft_GroupButton_Item[] m_AllGroupButtons = null;
    /// <summary>
    /// 所有的合成區塊(每個合成項目建立一個)
    /// </summary>
    private List<Craft_BoxItem> m_AllBoxs = null;
    /// <summary>
    /// 合成詳情
    /// </summary>
    [SerializeField]
    private Craft_DetailPage m_Detail = null;
    /// <summary>
    /// 合成按鈕距離排版
    /// </summary>
    [SerializeField]
    private Vector3 m_BoxPos = Vector3.zero;
    /// <summary>
    /// 合成按鈕原始尺寸
    /// </summary>
    [SerializeField]
    private Craft_BoxItem m_BoxSource = null;
    /// <summary>
    /// 等級文字
    /// </summary>
    [SerializeField]
    private UILabel m_CraftLevel = null;
    /// <summary>
    /// 等級經驗文字
    /// </summary>
    [SerializeField]
    private UILabel m_CraftExp = null;
    /// <summary>
    /// 經驗已滿
    /// </summary>
    [SerializeField]
    private GameObject m_CraftExpMaxTxt = null;
    /// <summary>
    /// 經驗條背景
    /// </summary>
    [SerializeField]
    private UISprite m_ExpBG = null;
    /// <summary>
    /// 背景寬度
    /// </summary>
    [SerializeField]
    private int m_ExpBGWidth;
    /// <summary>
    /// 右側panel
    /// </summary>
    [SerializeField]
    private UIPanel m_BoxPanel = null;
    /// <summary>
    /// 合成動畫介面
    /// </summary>
    [SerializeField]
    private Craft_AnimationUI m_AnimationUI = null;
    /// <summary>
    /// 合成時間
    /// </summary>
    [SerializeField]
    private float m_MakeAnimationTime = 0.0f;
    /// <summary>
    /// 累積時間
    /// </summary>
    private float m_CountTime = 0;
    /// <summary>
    /// 無法合成字串
    /// </summary>
    [SerializeField]
    private GameObject m_NoFormulaLabel = null;

    /// <summary>
    /// 目前分類
    /// </summary>
    private ENUM_CraftGroup m_CrrGroupPage;
    /// <summary>
    /// 目前點擊的項目
    /// </summary>
    private Craft_BoxItem m_CrrBox = null;
    /// <summary>
    /// 目前動畫狀態
    /// </summary>
    private ANIMATION_TYPE e_AnimType = ANIMATION_TYPE.MAKE_IDLE;

    /// <summary>
    /// 按鈕是否可以點擊
    /// </summary>
    private bool m_IsButtonEnable = false;
    /// <summary>
    /// 淡出淡入頁面回呼
    /// </summary>
    private Callback m_PageFadeInCallback = null;
    /// <summary>
    /// 一行幾個padding
    /// </summary>
    [SerializeField]
    private int RowNum;
    /// <summary>
    /// 需要被刪除
    /// </summary>
    private bool m_IsDestory = false;

    /// <summary>
    /// m_MakeGUID is the recipe GUID unboxed in GoToDetail. PostCrafte sends it with m_MakeAmount,
    /// and OnDetailClose looks the recipe up again by it and multiplies ProductValue by the amount.
    /// </summary>
    private int m_MakeGUID , m_MakeAmount;
    /// <summary>
    /// Craft level and exp read just before the craft request; OnResultCheck compares the level
    /// after crafting against m_PrevLevel to decide whether the level-up popup is shown.
    /// </summary>
    private int m_PrevLevel , m_PrevExp;
    /// <summary>
    /// 縮圖與需求區域
    /// </summary>
    [SerializeField]
    private Craft_Result m_Result = null;
    /// <summary>
    /// 製作等級提示
    /// </summary>
    [SerializeField]
    private Craft_Upgrade m_Upgrade = null;
    /// <summary>
    /// Exp reported to OnMakeSuccess, held until OnDetailClose passes it to the cloned result
    /// panel.
    /// </summary>
    private int m_GetExp = 0;
    /// <summary>
    /// Template for confirmation dialogs; OpenCheckBox clones it each time and never opens the
    /// template itself.
    /// </summary>
    [SerializeField]
    private Craft_CheckBox m_CheckBox = null;

    /// <summary>
    /// Atlas store path
    /// </summary>
    [SerializeField]
    private string m_AtlasName = "Craft";

    /// <summary>
    /// Atlas replacement under this transform uses the serialized m_AtlasName, which is "Craft"
    /// unless changed in the inspector.
    /// </summary>
    private void Awake()
    {
        //圖層替換
        S_Tools.AtlasReplaceHandler(this.transform, m_AtlasName);
    }

    /// <summary>
    /// States of the post-craft sequence. Update acts only on MAKE_PLAY, where it runs a timer, and
    /// RESULT_PLAY, where it polls the result animation. MAKE_IDLE, RESULT_INFO, ANIM_FINISH and
    /// MAX leave it idle, and OpenUI resets the state to MAKE_IDLE.
    /// </summary>
    public enum ANIMATION_TYPE
    {
        MAKE_IDLE = 0,
        MAKE_PLAY,
        RESULT_PLAY,
        RESULT_INFO,
        ANIM_FINISH,
        MAX,
    }
    /// <summary>
    /// 開啟整個UI
    /// </summary>
    public void OpenUI(bool iIsInitail)
    {
        // Refreshed on every open, so the display shows the level after a craft, because the
        // sequence ends in OpenUI(true).
        CraftLevelAndExp();

        m_IsButtonEnable = true;

        // Resetting to MAKE_IDLE stops Update from advancing any state left over from a previous
        // craft.
        e_AnimType = ANIMATION_TYPE.MAKE_IDLE;
        // With iIsInitail true, every group button is re-initialised and the first tab focused.
        // Otherwise the previously selected group is refocused, which SetGroupFocus only accepts
        // because m_IsButtonEnable was set just above.
        if (iIsInitail)
        {
            GroupBtnInitail();
        }
        else
        {
            //非初始化狀況
            SetGroupFocus(m_CrrGroupPage);
        }
    }
    /// <summary>
    /// 前往細項頁面
    /// </summary>
    /// <param name="iContent"></param>
    private void GoToDetail(object iContent)
    {
        // The callback argument is the boxed int GUID from Craft_BoxItem.FocuceSwitch; unboxing
        // any other type throws InvalidCastException.
        m_MakeGUID = (int)iContent;
        // The fade-in object is null, so only the formula page fades out; FadeFinish then receives
        // false and deactivates it.
        m_Detail.OpenPage(m_MakeGUID , this );
        //關閉合成頁
        FormulaPageEnable(false, m_FornulaPage, null, true);
    }
    /// <summary>
    /// 設置群組選項焦點
    /// </summary>
    /// <param name="iGroup"></param>
    public void SetGroupFocus(ENUM_CraftGroup iGroup)
    {
        // Input lock: cleared below and set again by FadeFinish or OpenUI, so tab clicks during a
        // fade are dropped.
        if (!m_IsButtonEnable)
        {
            return;
        }
        if (m_NoFormulaLabel != null)
        {
            m_NoFormulaLabel.SetActive(false);
        }

        // The button array is indexed by casting the group enum, so m_AllGroupButtons must be
        // ordered to match ENUM_CraftGroup values. The new tab receives CreateBox as its callback
        // to rebuild the grid.
        m_IsButtonEnable = false;
        //關閉合成按鍵panel
        EnableCraftBox(false);
        //目前的標籤取消
        m_AllGroupButtons[(int)m_CrrGroupPage].FocuceSwitch(false,null);
        //換頁成功記錄
        m_CrrGroupPage = iGroup;
        //新選單開啟
        m_AllGroupButtons[(int)iGroup].FocuceSwitch(true ,CreateBox);
    }
    /// <summary>
    /// 設置合成區塊
    /// </summary>
    /// <param name="iIndex"></param>
    public void SetBoxFocus(int iIndex)
    {
        // Same input lock as SetGroupFocus. It is released by FadeFinish after GoToDetail fades
        // the formula page out.
        if (!m_IsButtonEnable)
        {
            return;
        }
        // Indices come from CreateBox's loop counter, so any index past the last built box is
        // ignored.
        if (iIndex > m_AllBoxs.Count - 1)
        {
            //不存在的項目
            return;
        }

        // Immature recipes are ignored and do not take the input lock.
        if (m_AllBoxs[iIndex].m_Content.MakeStatus == CraftSystem.ENUM_MakeStatus.Immature)
            return;

        m_IsButtonEnable = false;

        // Unfocusing a Craft_BoxItem does nothing, because it only acts on a callback. Focusing it
        // invokes GoToDetail at once with the box's GUID.
        if (m_CrrBox != null)
        {
            m_CrrBox.FocuceSwitch(false, null);
        }
        m_CrrBox = m_AllBoxs[iIndex];
        m_CrrBox.FocuceSwitch(true,GoToDetail);
    }
    /// <summary>
    /// 群組物件初始化
    /// </summary>
    private void GroupBtnInitail()
    {
        // Each button gets this manager and is unfocused with a null callback before the first one
        // is focused.
        for (int i = 0; i < m_AllGroupButtons.Length; i++)
        {
            m_AllGroupButtons[i].Initail(this);
        }
        if (m_NoFormulaLabel != null)
        {
            m_NoFormulaLabel.SetActive(false);
        }
        //第一個行號啟動
        m_AllGroupButtons[0].FocuceSwitch(true, CreateBox);
        // The current group is taken from the button's own m_Group rather than assumed from index
        // 0; later SetGroupFocus calls unfocus by that enum value.
        m_CrrGroupPage = m_AllGroupButtons[0].m_Group;
    }
    /// <summary>
    /// 淡出完成
    /// </summary>
    public void FadeFinish(object iIsObj)
    {
        // Runs at the end of every FormulaPageEnable, either immediately or as the fade callback,
        // and always reopens input and the box grid.
        m_IsButtonEnable = true;

        //開啟連線防呆
        SWDApplication.instance.SwitchConnecttingEnable(false);
        //開啟合成按鍵panel
        EnableCraftBox(true);

        // iIsObj is the boxed iIsEnable from FormulaPageEnable: true shows the formula page, false
        // hides it. When m_IsDestory was set by OnBackToLobby, this is the last call: the UI
        // destroys itself and the craft system returns to the lobby.
        if (iIsObj != null)
        {
            bool _CheckIsAllocated = (bool)iIsObj;
            m_FornulaPage.SetActive(_CheckIsAllocated);
            if ( m_IsDestory )
            {
                //刪除自己
                Destroy(gameObject);
                SWDApplication.instance.craftSystem.BackToLobby();
            }
        }
    }
    /// <summary>
    /// 建立合成選項
    /// </summary>
    /// <param name="iBoxs"></param>
    public void CreateBox(List<BoxContent> iBoxs)
    {
        // Old boxes are removed first, so an empty list still leaves an empty grid.
        ClearBox();
        // With an empty list or no template, the formula page is still faded in. The no-formula
        // label appears only when function switch 53 equals 1.
        if ( iBoxs == null || iBoxs.Count == 0 || m_BoxSource == null)
        {
            //開啟合成頁
            FormulaPageEnable( true , null , m_FornulaPage, true );
            //顯示
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 1 && m_NoFormulaLabel != null)
            {//TW:關閉提示文，沒有物品的方案
                m_NoFormulaLabel.SetActive(true);
            }
            return;
        }
        // The layout fills columns. _Row counts items in the current column up to RowNum, then
        // wraps to 0 and moves to the next column (_Type). With RowNum 3, items 0 to 6 land at
        // (column,row) (0,0),(0,1),(0,2),(1,0),(1,1),(1,2),(2,0), each offset from the template by
        // column*m_BoxPos.x and row*m_BoxPos.y.
        m_AllBoxs = new List<Craft_BoxItem>();
        int _Row = 0;
        int _Type = 0;
        for (int i = 0; i < iBoxs.Count; i++)
        {
            if (_Row == RowNum)
            {
                _Row = 0;
                _Type++;
            }
            // The first entry reuses the template itself and reactivates it, so only the rest are
            // instantiated; ClearBox relies on index 0 being the template.
            if (m_AllBoxs.Count == 0)
            {
                m_BoxSource.gameObject.SetActive(true);
                m_BoxSource.Initail(this, iBoxs[i] , i );
                m_AllBoxs.Add(m_BoxSource);
            }
            else
            {
                GameObject _NewBox = Instantiate(m_BoxSource.gameObject) as GameObject;
                if (_NewBox != null)
                {
                    // Cloned under the template's parent. Scale is reset to one because assigning
                    // transform.parent keeps the world scale.
                    _NewBox.transform.parent = m_BoxSource.gameObject.transform.parent;
                    //縮放重設
                    _NewBox.transform.localScale = Vector3.one;
                    //設置相對位置
                    _NewBox.transform.localPosition = m_BoxSource.gameObject.transform.localPosition + new Vector3(_Type * m_BoxPos.x, _Row * m_BoxPos.y, 0);
                    Craft_BoxItem _Craft_BoxItem = _NewBox.GetComponent<Craft_BoxItem>();
                    _Craft_BoxItem.Initail(this, iBoxs[i], i);
                    m_AllBoxs.Add(_Craft_BoxItem);
                }
            }
            _Row++;
        }
        //滾動條歸0
        if (m_BoxPanel != null)
        {
            // The scroll view and clip offset are reset so a new list starts at its origin instead
            // of where the previous list was scrolled.
            UIScrollView _View = m_BoxPanel.GetComponent<UIScrollView>();
            if (_View != null)
            {
                _View.ResetPosition();
            }
            m_BoxPanel.clipOffset = Vector2.zero;
            m_BoxPanel.transform.localPosition = Vector3.zero;
        }
        //TW:關閉提示文，沒有物品的方案
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 0)
        {
            // With switch 53 at 0 the label is hidden; with it on, the label is hidden whenever
            // boxes were built.
            if(m_NoFormulaLabel != null)
            {
                m_NoFormulaLabel.SetActive(false);
            }
        }
        else if(m_AllBoxs.Count != 0)
        {
            if (m_NoFormulaLabel != null)
            {
                m_NoFormulaLabel.SetActive(false);
            }
        }
        else if (m_NoFormulaLabel != null)
        {
            m_NoFormulaLabel.SetActive(true);
        }

        //開啟合成頁
        FormulaPageEnable(true, null, m_FornulaPage, true);
    }
    /// <summary>
    /// 清空合成區塊
    /// </summary>
    private void ClearBox()
    {
        // Requires m_BoxPanel to be assigned, since it is used here unchecked.
        m_BoxPanel.clipOffset = Vector2.zero;
        m_BoxPanel.transform.localPosition = Vector3.zero;
        if (m_AllBoxs != null)
        {
            for (int i = 0; i < m_AllBoxs.Count; i++)
            {
                // Entry 0 is the template m_BoxSource, so it is hidden rather than destroyed and
                // can serve the next CreateBox.
                if (i == 0)
                {
                    //原始物件(佔個位置)
                    m_BoxSource.gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_AllBoxs[i].gameObject);
                }
            }
            m_AllBoxs.Clear();
            m_AllBoxs = null;
        }
        // m_CrrBox is dropped because it may point at a destroyed clone.
        m_CrrBox = null;
    }
    /// <summary>
    /// 合成註銷畫面開關
    /// </summary>
    /// <param name="iIsEnable"></param>
    private void FormulaPageEnable(bool iIsEnable , GameObject iFadeOutObj = null , GameObject iFadeInObj = null , bool iIsFade = false , bool iIsDestory = false)
    {//開啟合成頁面時第一個變數設true
        // The destroy flag is stored on every call, so only a call from OnBackToLobby makes
        // FadeFinish destroy the UI.
        m_IsDestory = iIsDestory;

        //關閉連線防呆
        SWDApplication.instance.SwitchConnecttingEnable(true);

        // Without a fade, FadeFinish runs right away with the boxed flag. With a fade, UIFade is
        // handed FadeFinish and iIsEnable as its callback and argument. Either way, the connection
        // guard switched above is switched back in FadeFinish.
        if (!iIsFade)
        {
            FadeFinish(iIsEnable);
        }
        else
        {
            UIFade.FadeOutFadeIn(iFadeOutObj, iFadeInObj, FadeFinish, iIsEnable);
        }
    }
    /// <summary>
    /// 開啟合成按鍵組
    /// </summary>
    /// <param name="iIsEnable"></param>
    private void EnableCraftBox(bool iIsEnable)
    {
        m_CraftBoxPerent.SetActive(iIsEnable);
    }
    /// <summary>
    /// 回到首頁
    /// </summary>
    public void OnBackToLobby()
    {
        //關閉合成頁並返回首頁
        FormulaPageEnable(false, m_FornulaPage, null, true, true);
    }
    /// <summary>
    /// 設置現在等級與經驗(如果到達上限改為 max顯示)
    /// </summary>
    private void CraftLevelAndExp()
    {
        //開啟經驗值
        EnableExpTxt(true);

        // Level from the player's role data, shown as is.
        int _Level = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftLevel;
        m_CraftLevel.text = _Level.ToString();

        //取得經驗條上限

        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_31) == 0)
        {
            //舊版
            m_CraftExp.text = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftExp.ToString() + "/" + GameDataDB.CraftLevelDB.GetData(_Level).Exp.ToString();
        }
        else
        {
            // Switch 31 selects the exp format. At 0 it shows stored craft exp over CraftLevelDB's
            // Exp for this level. Otherwise, levels at or above the switch 18 value show the max
            // label instead of numbers, and lower levels show the values GetMaxExp fills through
            // its ref parameters, e.g. "40/100".
            int _MaxExp = 0 , _CrrExp = 0;
            if ( _Level >= GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_18))
            {
                //經驗上限
                EnableExpTxt(false);
                return;
            }
            else
            {
                S_CraftLevel_Tmp.GetMaxExp(_Level , ref _MaxExp , ref _CrrExp);
            }
            m_CraftExp.text = (_CrrExp).ToString() + "/" + _MaxExp.ToString();
        }
    }
    /// <summary>
    /// 開啟經驗條
    /// </summary>
    /// <param name="iEnableExp"></param>
    private void EnableExpTxt(bool iEnableExp)
    {
        // The max-exp label and the exp text are toggled oppositely, so only one of them is
        // visible when the label is assigned.
        if (m_CraftExpMaxTxt != null)
        {
            m_CraftExpMaxTxt.SetActive(!iEnableExp);
        }

        m_CraftExp.cachedGameObject.SetActive(iEnableExp);
    }

    /// <summary>
    /// 設定正確的atlas
    /// </summary>
    public void SetCorrespondAtlas( )
    {
    }

    /// <summary>
    /// 合成
    /// </summary>
    public void PostCrafte( int amount )
    {
        // Snapshots level and exp before sending. The request uses the m_MakeGUID set when the box
        // was opened in GoToDetail.
        m_MakeAmount = amount;
        m_PrevLevel = SWDApplication.instance.roleSystem.GetCraftLevel();
        m_PrevExp = SWDApplication.instance.roleSystem.GetCraftExp();
        JsonSlot_Craft.Craft(m_MakeGUID, m_MakeAmount);
    }

    /// <summary>
    /// 狀態機控制 updae
    /// </summary>
    void Update()
    {
        //合成動畫
        if (e_AnimType == ANIMATION_TYPE.MAKE_PLAY)
        {
            // The timer runs only in MAKE_PLAY and is reset by every StartMake. With
            // m_MakeAnimationTime at 2, the result opens on the first frame where the accumulated
            // time exceeds 2 seconds.
            m_CountTime += Time.deltaTime;
            if (m_CountTime > m_MakeAnimationTime)
            {
                // StartMake switches state before OnOpenResult, so this branch fires only once;
                // OnDetailClose is handed over as the result callback.
                StartMake(ANIMATION_TYPE.RESULT_PLAY);
                m_AnimationUI.OnOpenResult(OnDetailClose);
            }
        }
        else if (e_AnimType == ANIMATION_TYPE.RESULT_PLAY)
        {
            // Polled each frame until the animation UI reports the result animation done, then
            // moves to RESULT_INFO, which Update no longer handles.
            if (m_AnimationUI.CheckReslutAnimation())
            {//動畫撥放完，撥開啟資訊的動畫
                StartMake(ANIMATION_TYPE.RESULT_INFO);
                m_AnimationUI.ResultInfoOpen();
            }
        }
    }

    /// <summary>
    /// 打開製作動畫
    /// </summary>
    public void OnMakeSuccess(int exp)
    {
        // Stores the exp for the result panel. The detail page, when present, is closed first, and
        // its close callback opens the animation UI.
        m_GetExp = exp;

        if (m_Detail != null)
        {
            m_Detail.ClosePage(OnOpenMakeAnimation);
        }
        else
        {
            OnOpenMakeAnimation(null);
        }
    }

    private void OnOpenMakeAnimation(object obj)
    {
        // The animation UI gets this manager; Update advances only after StartMake is called with
        // MAKE_PLAY.
        m_AnimationUI.OpenUI(this);
    }

    /// <summary>
    /// 開始製作
    /// </summary>
    public void StartMake( ANIMATION_TYPE ie_Type  )
    {
        // Resets the timer on each transition so every timed state starts from zero.
        e_AnimType = ie_Type;
        m_CountTime = 0.0f;
    }

    /// <summary>
    /// 細部介面關閉
    /// </summary>
    private void OnDetailClose(object obj)
    {
        // An unknown recipe GUID skips the result and level-up steps and goes straight back to
        // OpenUI(true).
        S_Craft_Tmp _CraftTmp = GameDataDB.CraftDB.GetData(m_MakeGUID);
        if (_CraftTmp == null)
        {
            OnUpgradeCheck();
            return;
        }

        // The handler is chosen from the recipe's RecipeType. Any other value leaves it null, and
        // the result panel still opens.
        IGroupHandler handler = null;
        switch (_CraftTmp.RecipeType)
        {
            case ENUM_CraftGroup.ENUM_CraftGroup_Item:
                handler = new GroupHandler_Item();
                break;
            case ENUM_CraftGroup.ENUM_CraftGroup_Clothes:
                handler = new GroupHandler_Clothes();
                break;
            case ENUM_CraftGroup.ENUM_CraftGroup_Furniture:
                handler = new GroupHandler_Furniture();
                break;
            case ENUM_CraftGroup.ENUM_CraftGroup_Activity:
                handler = new GroupHandler_Activity();
                break;
        }
        if (m_Result != null)
        {//開啟結果
            // The result panel is cloned from a template with the same parent, scale and position,
            // so the template itself stays unopened. The amount shown is ProductValue *
            // m_MakeAmount, e.g. 2 per craft times 5 crafts gives 10.
            Craft_Result _NewRecipe = Instantiate(m_Result) as Craft_Result;
            _NewRecipe.transform.parent = m_Result.transform.parent;
            _NewRecipe.transform.localScale = m_Result.transform.localScale;
            _NewRecipe.transform.localPosition = m_Result.transform.localPosition;
            _NewRecipe.OpenUI(_CraftTmp.ProductItemType , _CraftTmp.ProductItemGUID, m_GetExp, _CraftTmp.ProductValue * m_MakeAmount , handler , OnResultCheck);
        }
        else
        {
            OnResultCheck();
        }
    }
    private void OnResultCheck()
    {
        // Level-up is detected by comparing against m_PrevLevel captured in PostCrafte, so a craft
        // that raises several levels shows one popup with the final level.
        int _CrrLevel = SWDApplication.instance.roleSystem.GetCraftLevel();
        if (_CrrLevel > m_PrevLevel)
        {
            //開啟製作等級提示
            if (m_Upgrade != null)
            {
                // Cloned like the result panel; its close callback continues to
                // CloseMakeAnimation.
                Craft_Upgrade _NewRecipe = Instantiate(m_Upgrade) as Craft_Upgrade;
                _NewRecipe.transform.parent = m_Upgrade.transform.parent;
                _NewRecipe.transform.localScale = m_Upgrade.transform.localScale;
                _NewRecipe.transform.localPosition = m_Upgrade.transform.localPosition;
                _NewRecipe.OpenUI(_CrrLevel, CloseMakeAnimation);
            }
            else
            {
                CloseMakeAnimation();
            }
        }
        else
        {
            CloseMakeAnimation();
        }

    }
    private void CloseMakeAnimation()
    {
        // Last step of the chain: once the animation UI closes, OnUpgradeCheck reopens the whole
        // UI from scratch.
        m_AnimationUI.CloseUI(OnUpgradeCheck);
    }

    /// <summary>
    /// 回歸到初始狀態(用於升級後的處理)
    /// </summary>
    void OnUpgradeCheck()
    {
        //回到主頁面
        OpenUI(true);
    }

    /// <summary>
    /// Data for one recipe box, read by Craft_Box.Initail. GUID is what GoToDetail receives, and
    /// MakeStatus sets the sprite and label and decides whether SetBoxFocus accepts the click.
    /// </summary>
    public class BoxContent
    {
        public int GUID;
        public UIAtlas atlas;
        public string sprName;
        public string boxName;
        public int CraftLevel;
        public ENUM_CraftGroup status;
        public bool isHaveExplain;
        public CraftSystem.ENUM_MakeStatus MakeStatus;
    }

    public void OpenCheckBox(Craft_CheckBox.EMode mode, string text, Action<bool> callback = null)
    {
        // Without a template the dialog is skipped and the callback is never invoked.
        if (m_CheckBox == null)
        {
            return;
        }
        // Each call clones a fresh dialog beside the template and activates it after OpenUI has
        // set its mode and text.
        Craft_CheckBox _NewRecipe = Instantiate(m_CheckBox) as Craft_CheckBox;
        _NewRecipe.transform.parent = m_CheckBox.transform.parent;
        _NewRecipe.transform.localScale = m_CheckBox.transform.localScale;
        _NewRecipe.transform.localPosition = m_CheckBox.transform.localPosition;
        _NewRecipe.OpenUI(mode, text, callback);
        _NewRecipe.gameObject.SetActive(true);
    }

}
