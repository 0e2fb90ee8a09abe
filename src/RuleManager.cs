/*
 * Shows a paged picture guide built from a teletext template. OpenRule gets or creates the single
 * prefab instance and stores the close callback, its object and the diamond cost. SetRuleUI then
 * fills the title, button text and content, loads up to ten atlases and fades the panel in. The
 * two sprites in m_UISprs take turns as front and back so each page change cross-fades, and
 * m_DisableOpera blocks arrow clicks until the incoming fade calls back. Execute, return or a paid
 * confirm fades the panel out, calls the stored callback with whether the guide was executed and
 * whether diamonds were spent, then destroys the object.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 圖說系統管理器
/// </summary>
public class RuleManager : MonoBehaviour
{
    /// <summary>
    /// obj is the caller's value from OpenRule. isExecute is true for execute, for a paid confirm
    /// and for the fallback paths where no guide can be shown, and false for return. isCost is true
    /// only after a successful diamond check.
    /// </summary>
    public delegate void OnRuleCloseHandler(object obj, bool isExecute, bool isCost);

    private OnRuleCloseHandler m_OnClose;
    private object m_OnCloseObj;

    /// <summary>
    /// 圖說系統實例
    /// </summary>
    public static RuleManager instance
    {
        get
        {
            // Creates the manager lazily from the RuleManager prefab. Unity objects compare equal
            // to null once destroyed, so a guide closed with Destroy is created again on the next
            // access.
            if (m_Instance == null)
            {
                GameObject ruleManagerGo = ResourceManager.Instance.GetGameObjectPrefab("RuleManager");
                if (ruleManagerGo == null)
                {
                    SWDApplication.UniWarningDebug("ERROR:找不到圖說系統介面預製物RuleManager!");
                    // Returning null here makes OpenRule call onClose directly instead of showing
                    // anything.
                    return null;
                }

                GameObject canvasGo = Instantiate(ruleManagerGo) as GameObject;
                m_Instance = canvasGo.GetComponent<RuleManager>();
            }
            return m_Instance;
        }
    }
    private static RuleManager m_Instance;

    /// <summary>
    /// 開啟圖說介面
    /// </summary>
    /// <param name="guid">圖說的GUID</param>
    /// <param name="isReturn">是否顯示返回鈕</param>
    /// <param name="onClose">關閉委派</param>
    public static void OpenRule(int guid, bool isReturn,
                                    RuleManager.OnRuleCloseHandler onClose = null, object obj = null,
                                    int costDiamond = 0, int sentenceGUID = 0, int times = 0)
    {
        // Without an instance the caller is still released: onClose runs at once with isExecute
        // true and isCost false.
        if (instance == null)
        {
            if (onClose != null)
            {
                onClose(obj, true, false);
            }
            return;
        }

        // These must be set before SetRuleUI, because it reads m_CostDiamond for the paid button
        // and can call m_OnClose straight away when the template is missing.
        instance.m_OnClose = onClose;
        instance.m_OnCloseObj = obj;
        instance.m_CostDiamond = costDiamond;

        if (sentenceGUID != 0 && instance.m_UILabCheckContent != null)
        {
            // The system sentence is a format string with {0} as costDiamond and {1} as times; for
            // example "Spend {0} ({1})" with 30 and 2 becomes "Spend 30 (2)". When sentenceGUID is
            // 0 the label keeps its existing text.
            string setence = string.Format(SentenceManager.GetSystemSentence(sentenceGUID), costDiamond, times);

            instance.m_UILabCheckContent.text = setence;
        }

        instance.ReturnButtonSwitch(isReturn);
        instance.SetRuleUI(guid);
    }

    #region SerializeField

    // 大圖正圖精靈
    [Tooltip("紀錄兩個大圖正圖精靈")]
    [SerializeField]
    private UISprite[] m_UISprs;

    #endregion

    #region CustomMethed

    /// <summary>
    /// 所有Atlas集合
    /// </summary>
    private List<UIAtlas> m_AllAtlas;

    /// <summary>
    /// 當前Atlas索引
    /// </summary>
    private int m_CurrAtlasIndex;

    /// <summary>
    /// 當前顯示大圖正圖索引
    /// </summary>
    private int m_CurrSpriteIndex = 0;

    /// <summary>
    /// 禁用範操作，動畫等結束前不可操作
    /// </summary>
    private bool m_DisableOpera = false;

    [SerializeField]
    private GameObject m_ArrowLGO;
    [SerializeField]
    private GameObject m_ArrowRGO;
    [SerializeField]
    private GameObject m_ReturnButtonGO;  //返回鈕根物件
    [SerializeField]
    private UILabel m_UILabExecuteButtonText; //執行鈕文字
    [SerializeField]
    private UILabel m_UILabTitle; //圖說標題
    [SerializeField]
    private UILabel m_UILabContent; //圖說內容

    [SerializeField]
    private GameObject m_ManagerGO;


    /// <summary>
    /// Diamond price of the paid path, set by OpenRule. A value above zero shows the append button,
    /// and it is the amount checked in OnClickCheck_OK.
    /// </summary>
    private int m_CostDiamond;
    /// <summary>
    /// 執行收費按鈕根物件
    /// </summary>
    [SerializeField]
    private GameObject m_AppendButton;
    /// <summary>
    /// 確認重新觀看物件
    /// </summary>
    [SerializeField]
    private GameObject m_CheckBox;
    /// <summary>
    /// 收費確認描述
    /// </summary>
    [SerializeField]
    private UILabel m_UILabCheckContent;

    /// <summary>
    /// Set true only when a close follows a successful diamond check, and passed to the close
    /// callback as isCost.
    /// </summary>
    private bool m_IsCost;

    /// <summary>
    /// 設置返回按鈕開關
    /// </summary>
    private void ReturnButtonSwitch(bool sw)
    {
        if (m_ReturnButtonGO != null)
            m_ReturnButtonGO.SetActive(sw);
    }

    /// <summary>
    /// 設置圖說UI
    /// </summary>
    private void SetRuleUI(int guid)
    {
        // SetPicture writes to both sprite slots, so at least two references are required.
        if (m_UISprs == null || m_UISprs.Length < 2)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置圖片介面實例參照!");
            return;
        }

        S_Teletext_Tmp teletextTmp = GameDataDB.TeletextDB.GetData(guid);
        // A missing template still ends the flow: the callback gets isExecute true and isCost
        // false, and the instance is destroyed before anything is shown.
        if (teletextTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到圖說樣版，編號:" + guid);
            if (m_OnClose != null)
            {
                m_OnClose(m_OnCloseObj, true, false);
            }
            Destroy(gameObject);
            return;
        }

        // 設置圖說標題
        SetTitle(teletextTmp.Name);

        // 設置執行鈕文字
        SetButtonText(teletextTmp.ButtonText);

        if (m_AppendButton != null)
        {
            // The paid button is visible only when the guide was opened with a positive
            // costDiamond.
            m_AppendButton.SetActive(m_CostDiamond > 0);
        }

        // 設置圖說說明
        SetContent(SentenceManager.GetSystemSentence(teletextTmp.SentenceGUID));

        // 設置圖片
        m_AllAtlas = GetAtlass(teletextTmp);

        // m_CurrAtlasIndex starts at 0 on a fresh instance, so the right arrow fades in only when
        // more than one atlas loaded.
        if (m_CurrAtlasIndex < m_AllAtlas.Count - 1)
        {
            UIFade.FadeInFadeOut(m_ArrowRGO, null, null, null, true);
        }

        // Locks arrow input until the first picture's fade-in calls AlternatelyFinished.
        m_DisableOpera = true;
        SetPicture(m_CurrAtlasIndex);

        UIFade.FadeInFadeOut(m_ManagerGO, null, null, null, true);
    }

    /// <summary>
    /// 設置標題文字
    /// </summary>
    private void SetTitle(string title)
    {
        if (m_UILabTitle != null)
            m_UILabTitle.text = title;
    }

    /// <summary>
    /// 設置圖說文字內容
    /// </summary>
    private void SetContent(string content)
    {
        if (m_UILabContent != null)
            m_UILabContent.text = content;
    }

    /// <summary>
    /// 設置執行鈕文字
    /// </summary>
    private void SetButtonText(string text)
    {
        if (m_UILabExecuteButtonText != null)
            m_UILabExecuteButtonText.text = text;
    }

    /// <summary>
    /// 取得圖說所有圖片集合表
    /// </summary>
    /// <param name="teletextTmp">圖說樣版</param>
    /// <returns>Atlas集合，集合數量若為0則表示找不到任何圖片集合</returns>
    private List<UIAtlas> GetAtlass(S_Teletext_Tmp teletextTmp)
    {
        // Slots 1 to 10 are tried in order and any slot that resolves to null is skipped, so
        // indices are packed. If only slots 1 and 3 load, index 0 is slot 1 and index 1 is slot 3.
        List<UIAtlas> allAtlas = new List<UIAtlas>();

        // 1~10張圖
        UIAtlas teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_1);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_2);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_3);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_4);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_5);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_6);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_7);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_8);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_9);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        teletextAtlas = ResourceManager.Instance.GetUI(teletextTmp.Picture_Atlas_10);
        if (teletextAtlas != null)
        {
            allAtlas.Add(teletextAtlas);
        }

        return allAtlas;
    }

    /// <summary>
    /// 設置圖說圖片
    /// </summary>
    /// <param name="atlasIndex">Atlas索引</param>
    private void SetPicture(int atlasIndex)
    {
        if (m_AllAtlas == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未找到任何Atlas!");
            return;
        }

        // Indices outside the list are ignored, which covers every index when the list is empty.
        if (atlasIndex < 0 || atlasIndex > m_AllAtlas.Count - 1)
        {
            return;
        }

        // The sprite not currently shown becomes the new front. With m_CurrSpriteIndex 0, the
        // atlas goes to sprite 1, sprite 0 fades out, sprite 1 fades in and the index flips to 1;
        // the next call reverses this.
        int onTopIndex = m_CurrSpriteIndex == 0 ? 1 : 0;

        m_UISprs[onTopIndex].atlas = m_AllAtlas[atlasIndex];

        //設置圖片名稱
        m_UISprs[onTopIndex].spriteName = m_AllAtlas[atlasIndex].name;

        UIFade.FadeOutFadeIn(m_UISprs[m_CurrSpriteIndex].gameObject, null, null, null, 0.0f, true);
        // Only the incoming sprite's fade reports completion, and that report clears the input
        // lock through AlternatelyFinished.
        UIFade.FadeInFadeOut(m_UISprs[onTopIndex].gameObject, null, this.AlternatelyFinished, null, true);

        m_CurrSpriteIndex = onTopIndex;
    }

    /// <summary>
    /// 正反面子圖的漸入與漸出都結束
    /// </summary>
    ///<param name="obj">尚未使用</param>
    private void AlternatelyFinished(object obj)
    {
        m_DisableOpera = false;
    }

    // 左箭頭點擊
    public void OnClickArrowL()
    {
        // 等待圖片動畫結束才能進行其他操作
        if (m_DisableOpera)
            return;
        
        m_DisableOpera = true;
        
        // At the first page the index is clamped to 0 and no picture change happens.
        if (m_CurrAtlasIndex <= 0)
        {
            m_CurrAtlasIndex = 0;            
            return;
        }

        m_CurrAtlasIndex--;

        // Reaching page 0 fades the left arrow out, and the right arrow fades back in whenever a
        // later page exists.
        if (m_CurrAtlasIndex == 0)
        {
            UIFade.FadeOutFadeIn(m_ArrowLGO, null, null, null, 0.0f, true);
        }

        if (m_CurrAtlasIndex < m_AllAtlas.Count - 1)
        {
            UIFade.FadeInFadeOut(m_ArrowRGO, null, null, null, true);
        }

        SetPicture(m_CurrAtlasIndex);
    }

    // 右箭頭點擊
    public void OnClickArrowR()
    {
        // 等待圖片動畫結束才能進行其他操作
        if (m_DisableOpera)
            return;

        m_DisableOpera = true;

        // At the last page the index is clamped; with 3 atlases, index 2 stays 2.
        if (m_CurrAtlasIndex >= m_AllAtlas.Count - 1)
        {
            m_CurrAtlasIndex = m_AllAtlas.Count - 1;
            return;
        }

        m_CurrAtlasIndex++;

        // Reaching the last page fades the right arrow out, and any page above 0 shows the left
        // arrow.
        if (m_CurrAtlasIndex == m_AllAtlas.Count - 1)
        {
            UIFade.FadeOutFadeIn(m_ArrowRGO, null, null, null, 0.0f, true);
        }

        if (m_CurrAtlasIndex > 0)
        {
            UIFade.FadeInFadeOut(m_ArrowLGO, null, null, null, true);
        }

        SetPicture(m_CurrAtlasIndex);
    }
    #endregion

    public void OnClickExecute()
    {
        // Execute without payment reports isCost false.
        m_IsCost = false;
        // OnUIFadeOutFinished casts its argument to bool; execute supplies true here and return
        // supplies false.
        UIFade.FadeOutFadeIn(m_ManagerGO, null, this.OnUIFadeOutFinished, true, 0.0f, true); 
    }

    public void OnClickReturn()
    {
        UIFade.FadeOutFadeIn(m_ManagerGO, null, this.OnUIFadeOutFinished, false, 0.0f, true);       
    }

    private void OnUIFadeOutFinished(object obj)
    {
        // Unity's overloaded equality makes this true once the component is destroyed, so a late
        // fade callback neither calls the close handler again nor destroys the object again.
        if (this == null) { return; }

        if (m_OnClose != null)
        {
            // obj is the bool supplied with the fade: true for execute and a paid confirm, false
            // for return.
            m_OnClose(m_OnCloseObj, (bool)obj, m_IsCost);
        }

        Destroy(gameObject);

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// 按下追加付費鈕
    /// </summary>
    public void OnClickAppendButton()
    {
        // Without a positive price there is nothing to confirm.
        if (m_CostDiamond <= 0)
        {
            return;
        }

        // Swaps the main panel for the confirmation box; NO, and OK when the check fails, swap
        // them back.
        if (m_ManagerGO != null)
        {
            m_ManagerGO.SetActive(false);
        }

        if (m_CheckBox != null)
        {
            m_CheckBox.SetActive(true);
        }
    }

    /// <summary>
    /// 按下確認
    /// </summary>
    public void OnClickCheck_OK()
    {
        //check diamond
        if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, m_CostDiamond))
        {
            // The check passed, so the close is reported as paid and runs through the same
            // fade-out as execute.
            m_IsCost = true;
            UIFade.FadeOutFadeIn(m_ManagerGO, null, this.OnUIFadeOutFinished, true, 0.0f, true);

            if (m_CheckBox != null)
            {
                m_CheckBox.SetActive(false);
            }
        }
        else
        {
            // A failed check returns to the guide without closing it.
            if (m_CheckBox != null)
            {
                m_CheckBox.SetActive(false);
            }

            if (m_ManagerGO != null)
            {
                m_ManagerGO.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 按下不了
    /// </summary>
    public void OnClickCheck_NO()
    {
        if (m_CheckBox != null)
        {
            m_CheckBox.SetActive(false);
        }

        if (m_ManagerGO != null)
        {
            m_ManagerGO.SetActive(true);
        }
    }
}
