/*
 * Popup that lists a recipe's explanation. Initial splits the comma-separated ExplainContent into
 * one label per part: the first part reuses the scene label m_LabelContentObj and the rest get
 * clones of it. It then stacks the labels by their estimated text height and fades the popup in,
 * and it also shows how many of the product the player holds. Clear resets the list before each
 * build, and the fade-out sets label scales back to one.
 */
using UnityEngine;
using System.Collections.Generic;
using FormulaItemData = DyeSystem.FormulaItemData;
using DyeGroup = DyeSystem.DyeGroup;

public class Dye_ExplainPage : IDye_Page
{
    [SerializeField]
    private GameObject m_LabelContentObj = null;
    [SerializeField]
    private UILabel m_LabelHoldCount = null;
    [SerializeField]
    private GameObject m_FadeObject = null;
    [SerializeField]
    private UI_CollectTool m_CollectTool = null;
    /// <summary>
    /// Extra vertical gap between labels; SetPos multiplies it by each label's index.
    /// </summary>
    [SerializeField]
    private int m_Interval = 30;
    //內容集
    private List<UILabel> m_LabelList = new List<UILabel>();

    //已被領取設定為回傳
    void OnEnable()
    {
        // Runs each time the popup object becomes active.
        if (m_CollectTool != null)
        {
            m_CollectTool.Endow();
        }        
    }
    //初始
    public void Initial(FormulaItemData iFormulaData)
    {
        //防背鎖
        if (m_IsLock)
        {
            return;
        }
        //如果無說明則不開啟說明
        if (string.IsNullOrEmpty(iFormulaData.ExplainContent))
        {
            m_IsLock = false;
            return;
        }
        
        //防本身點過去, 需清除
        Clear();
        //取得背包數量
        m_LabelHoldCount.text = GetHoldCount(iFormulaData.e_FormulaGroupType, iFormulaData.ProductGUID).ToString();
        //切割就攤開
        string[] HintTemp = iFormulaData.ExplainContent.Split(',');        
        //拆分
        for (int i = 0; i < HintTemp.Length; i++)
        {
            CreateContent(HintTemp[i]);
        }
        //設置位置
        SetPos();
        //動畫
        FadeIn(m_FadeObject);
    }
    //當frmout結束
    protected override void FadeOutFinish(object iObj)
    {
        for (int i = 0; i < m_LabelList.Count; i++)
        {
            if (m_LabelList[i] != null)
            {
                // Labels are set back to scale one before the base fade-out handling runs.
                m_LabelList[i].transform.localScale = Vector3.one;
            }
        }
        base.FadeOutFinish(iObj);
    }
    

    #region  label 動態生成
    //呈現內容
    private void CreateContent(string iString)
    {
        //防無說明
        if (string.IsNullOrEmpty(iString))
        {
            return;
        }
        UILabel label = null;
        //第一筆只需要讀取
        if (m_LabelList.Count == 0)
        {
            // The first label is the template itself, so Clear only hides it instead of destroying
            // it.
            label = m_LabelContentObj.GetComponent<UILabel>();
        }
        else
        {
            //第二筆後需RELOAD
            GameObject obj = Instantiate(m_LabelContentObj) as GameObject;
            obj.transform.SetParent(m_LabelContentObj.transform.parent);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            if (obj != null)
            {
                label = obj.GetComponent<UILabel>();
            }            
        }
        //保障
        if (label != null)
        {
            label.gameObject.SetActive(true);
            label.text = iString;
            m_LabelList.Add(label);
        }
        else
        {
            Destroy(label.gameObject);
        }
        
    }
    //重設位置
    private void SetPos()
    {
        //累積寬度
        int PassWidth = 0;
        //重新編排位置
        for (int i = 0; i < m_LabelList.Count; i++)
        {
            if (i != 0)
            {
                // Each label after the first sits below the template by the summed heights of the
                // earlier labels plus m_Interval times its index. For example, heights 40 and 60
                // with interval 30 put label 1 at -(40+30) = -70 and label 2 at -(100+60) = -160.
                m_LabelList[i].transform.localPosition = m_LabelContentObj.transform.localPosition + new Vector3(0, -(PassWidth + m_Interval * i), 0);
            }
            PassWidth += TextHeight(m_LabelList[i]);
        }
    }
    /// <summary>
    /// 取得當前文字總高度
    /// </summary>
    /// <returns></returns>
    public int TextHeight(UILabel iLabel)
    {
        //將字串長度一個一個代入算高度
        int fontCountEn = 0;
        int fontCountCh = 0;
        for (int i = 0; i < iLabel.text.Length; i++)
        {
            if (S_Tools.IsSpecialEnglishNumberEChar(iLabel.text[i]))
            {
                fontCountEn++;
            }else{
                fontCountCh++;
            }
        }
        // Characters for which IsSpecialEnglishNumberEChar is true count as half a font size wide,
        // all others as a full one. For example, fontSize 20 with 10 full and 4 half characters
        // gives 240; over width 100 that is 2.4, rounded up to 3 lines, so the height is 60. Empty
        // text yields 0.
        float lineCharTotalWidth = iLabel.fontSize * fontCountCh + iLabel.fontSize * 0.5f * fontCountEn;

        float labelMaxStrCount = (float)lineCharTotalWidth / (float)iLabel.width;//內容總長度
        int cellIndex = Mathf.CeilToInt(labelMaxStrCount);//內容堆疊數量

        int TotalWidth = iLabel.fontSize * cellIndex;//高度為字數* 字大小

        return TotalWidth;
    }
    #endregion
    #region Return
    public void OnClickReturn()
    {
        FadeOut(m_FadeObject);
    }
    #endregion
    #region 清除
    //清除
    private void Clear()
    {
        for (int i = 0; i < m_LabelList.Count; i++)
        {
            // Index 0 is the template label, so it is only hidden; the clones are destroyed.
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
    #endregion
    #region 取得背包數量
    //取得背包數量
    private int GetHoldCount(DyeGroup iGroup, int iGUID)
    {
        // DyeMake products are items and are counted by stack; other groups are clothes and show 1
        // if owned, 0 if not.
        if (iGroup == DyeGroup.DyeMake)
        {
            return SWDApplication.instance.roleSystem.GetItemCount(iGUID);
        }
        else
        {
            return SWDApplication.instance.roleSystem.CheckHaveClothes(iGUID) ? 1 : 0;
        }
    }
    #endregion
}
