/*
 * Shows a pop-up of recipe facts: a held count plus up to four text lines for start date, end date
 * and the events tied to the recipe. Initial rebuilds the lines from scratch on each call. The
 * label object placed in the scene is reused as the first line, and later lines are clones of it
 * under the same parent, all tracked in m_LabelList. SetPos then stacks them by each label's
 * estimated text height, and a fade brings the page in. OnClickReturn fades it out and deactivates
 * the page.
 */
using System.Collections.Generic;
using UnityEngine;

public class Craft_DetailPageExplainPage : MonoBehaviour
{
    #region SerializeField
    /// <summary>Lable介面內容</summary>
    [SerializeField]
    private GameObject m_LabelContentObj = null;

    [SerializeField]
    private UILabel m_LabelHoldCount = null;

    /// <summary>淡入淡出動畫物件組參照</summary>
    [SerializeField]
    private GameObject m_FadeObject = null;
    /// <summary>收藏屬性工具腳本</summary>
    [SerializeField]
    private UI_CollectTool m_CollectTool = null;
    /// <summary>Lable間隔基本數值</summary>
    [SerializeField]
    private int m_Interval = 30;
    #endregion

    #region Private Field
    /// <summary>UILable實例列</summary>
    private List<UILabel> m_LabelList = new List<UILabel>();
    #endregion

    #region Unity MonoBehaviour Func
    /// <summary>
    /// Runs on every activation, including the one Initial triggers when the page was inactive, so
    /// Endow is called each time the page opens from an inactive state.
    /// </summary>
    private void OnEnable()
    {
        m_CollectTool.Endow();
    }
    #endregion

    #region Public Func
    /// <summary>初始化</summary>
    /// <param name="iCraftTmp">合成樣版實例</param>
    public void Initial(S_Craft_Tmp iCraftTmp, IGroupHandler iGroupHandler)
    {
        gameObject.SetActive(true);
        // Must come before any CreateContent, which treats an empty list as the first line and
        // reuses the template label.
        Clear();
        // The hold count comes from the handler passed in, keyed by the product's award type and
        // GUID.
        m_LabelHoldCount.text = iGroupHandler.GetHoldCount(iCraftTmp.ProductItemType,iCraftTmp.ProductItemGUID).ToString();

        //合成開始時間
        if (iCraftTmp.RecipeStart > 0)
        {
            // Only positive timestamps produce a line; 0 or below shows no date.
            CreateContent(SentenceManager.GetSystemSentence(176) + S_Tools.DateToString(iCraftTmp.RecipeStart));
        }

        //合成終止日期
        if (iCraftTmp.RecipeEnd > 0)
        {
            CreateContent(SentenceManager.GetSystemSentence(177) + S_Tools.DateToString(iCraftTmp.RecipeEnd));
        }

        //來自活動
        if (iCraftTmp.RecipeShowEvent > -1)
        {
            // Event ids use -1 for none, so 0 is a valid id. An id with no event template adds no
            // line.
            S_Event_Tmp iTmp = GameDataDB.EventDB.GetData(iCraftTmp.RecipeShowEvent);
            if (iTmp != null)
            {
                CreateContent(SentenceManager.GetSystemSentence(178) + iTmp.Name);
            }
        }

        //結束活動
        if (iCraftTmp.RecipeHideEvent > -1)
        {
            S_Event_Tmp iTmp = GameDataDB.EventDB.GetData(iCraftTmp.RecipeHideEvent);
            if (iTmp != null)
            {
                CreateContent(SentenceManager.GetSystemSentence(179) + iTmp.Name);
            }
        }

        // If no condition added a line, the page closes at once without fading, although the hold
        // count was already written.
        if (m_LabelList.Count == 0)
        { // 不顯示返回
            m_LabelContentObj.SetActive(false);
            gameObject.SetActive(false);
            return;
        }

        // Layout needs every line to exist first, since each position depends on the heights of
        // the lines above it.
        SetPos();

        UIFade.FadeInFadeOut(m_FadeObject, null, FadeInCallback);
    }

    /// <summary>
    /// Sets every label back to unit scale when UIFade invokes this callback for the fade started
    /// in Initial.
    /// </summary>
    private void FadeInCallback(object iObj)
    {
        for (int i = 0; i < m_LabelList.Count; i++)
        {
            if (m_LabelList[i] != null)
            {
                m_LabelList[i].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Index 0 of m_LabelList is always the template object itself; every later entry is a clone of
    /// it.
    /// </summary>
    private void CreateContent(string iString)
    {
        // Empty strings add no line and do not use up the template slot.
        if (string.IsNullOrEmpty(iString))
        { // 為空返回
            return;
        }

        UILabel iLabel = null;
        if (m_LabelList.Count == 0)
        { // 第一個立刻顯示
            iLabel = m_LabelContentObj.GetComponent<UILabel>();
        }
        else
        {
            GameObject iObj = Instantiate(m_LabelContentObj) as GameObject;
            // Same parent as the template, so SetPos's local offsets from the template's position
            // line up.
            iObj.transform.SetParent(m_LabelContentObj.transform.parent);
            iObj.transform.localScale = Vector3.one;
            iObj.SetActive(true);
            if (iObj != null)
            {
                iLabel = iObj.GetComponent<UILabel>();
            }
        }

        if (iLabel != null)
        {
            iLabel.gameObject.SetActive(true);
            iLabel.text = iString;
            m_LabelList.Add(iLabel);
        }
        else
        {
            Destroy(iLabel.gameObject);
        }
    }

    private void SetPos()
    {
        int iLineCount = 0;
        for (int i = 0; i < m_LabelList.Count; i++)
        { // 第一個不修改
            if (i != 0)
            {
                m_LabelList[i].transform.localPosition = m_LabelContentObj.transform.localPosition
                    + new Vector3(0, -(iLineCount + (m_Interval * i)), 0);
            }

            // Added after positioning, so each line counts only the heights above it.
            iLineCount += TextHeight(m_LabelList[i]);
        }
    }

    /// <summary>Lable Text高度(小數點以下捨)</summary>
    public int TextHeight(UILabel iLabel)
    {
        // Estimates the wrapped height. Characters passing S_Tools.IsSpecialEnglishNumberEChar
        // count as half a font size wide and all others as a full font size. The sum is divided by
        // the label width and rounded up to whole lines. Example: fontSize 20 with 10 half-width
        // and 5 full-width characters gives 200; over width 150 that is 1.33, so 2 lines and a
        // height of 40. Empty text gives 0.
        int iFontEng = 0;
        int iFontOther = 0;
        for (int i = 0; i < iLabel.text.Length; i++)
        {
            if (S_Tools.IsSpecialEnglishNumberEChar(iLabel.text[i]))
            {
                iFontEng++;
            }
            else
            {
                iFontOther++;
            }
        }
        float iTotalNum = iLabel.fontSize * iFontOther + iLabel.fontSize * 0.5f * iFontEng;

        // 一行寬度
        float iTotalLine = iTotalNum / iLabel.width;
        int iLine = Mathf.CeilToInt(iTotalLine);
        int iHeight = iLabel.fontSize * iLine;

        return iHeight;
    }

    /// <summary>
    /// Fades out m_FadeObject. The page is deactivated only in the callback, and its labels stay
    /// until the next Initial clears them.
    /// </summary>
    public void OnClickReturn()
    {
        UIFade.FadeInFadeOut(null, m_FadeObject, FadeOutCallback);
    }
    #endregion

    #region Private Func
    /// <summary>清除</summary>
    private void Clear()
    {
        // The template at index 0 is only deactivated, because later calls reuse that scene
        // object; clones are destroyed.
        for (int i = 0; i < m_LabelList.Count; i++)
        {
            if (i == 0)
            {
                m_LabelList[i].gameObject.SetActive(false);
            }
            else
            {
                Destroy(m_LabelList[i].gameObject);
            }
        }
        m_LabelList.Clear();
    }

    /// <summary>淡出動畫回調</summary>
    private void FadeOutCallback(object iObj)
    {
        gameObject.SetActive(false);
    }
    #endregion

}
