/*
 * One row in the recipe scroll list. SetData fills the icon, the name, the status button and the
 * explain icon from a FormulaItemData and ignores other data types. OnClick and OnClickExplain
 * share a lock flag, so several taps in one frame act only once, and Update clears the flag on the
 * next frame. The explain tap opens the explain page through the dye system only when the recipe
 * is flagged isHaveExplain.
 */
using UnityEngine;
using System.Collections.Generic;
using FormulaItemData = DyeSystem.FormulaItemData;
using ENUM_MakeStatus = DyeSystem.ENUM_MakeStatus;

public class Dye_FormulaItem : IScrollViewElement
{
    private const float LockTime = 0.5f;
    //物件資料
    protected FormulaItemData m_Data;
    [SerializeField]
    private GameObject m_Explain_Icon = null;//色彩搭配icon
    [SerializeField]
    private UISprite m_Icon = null;//顯示icon
    [SerializeField]
    private UILabel m_NameLabel = null; //顯示名稱
    [SerializeField]
    private UILabel m_MakeTypeName = null;//染製狀態文字
    [SerializeField]
    private UISprite m_BtnSprite = null;//製造按鈕圖
    /// <summary>
    /// Index 0 is used for Allow and Already, and index 1 for Shortage.
    /// </summary>
    [SerializeField]
    private List<string> m_BtnSpriteNames;//製造按鍵按扭    
    
    private bool m_IsBtnLock = false;
    private float m_Time = LockTime;
    public FormulaItemData Data
    {
        get
        {
            return m_Data;
        }
    }
    #region 色彩搭配icon
    public void SetExplainIcon(bool iIsEnable)
    {
        if (m_Explain_Icon != null)
        {
            m_Explain_Icon.SetActive(iIsEnable);
        }
    }
    #endregion
    //覆寫為加鎖用
    public override void OnClick()
    {
        //防背鎖
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        base.OnClick();
    }
    private void Update()
    {
        // m_Time is only ever set to LockTime (0.5), which is under 0.999, so a set lock is
        // cleared on the next Update and blocks only repeat taps within the same frame.
        if (m_IsBtnLock && m_Time < 0.999f)
        {
            m_IsBtnLock = false;
            m_Time = LockTime;
        }
    }
    #region 調色盤樣式
    //設置染製狀態
    private void SetTypeStringAndPic(ENUM_MakeStatus ie_Type)
    {
        // The colour is reset to white for every status; an unknown status keeps the previous
        // sprite and text and only logs.
        m_BtnSprite.color = Color.white;
        switch (ie_Type)
        {
            case ENUM_MakeStatus.Allow:
                m_BtnSprite.spriteName = m_BtnSpriteNames[0];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29004);
                break;
            case ENUM_MakeStatus.Shortage:
                m_BtnSprite.spriteName = m_BtnSpriteNames[1];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29005);
                break;
            case ENUM_MakeStatus.Already:
                m_BtnSprite.spriteName = m_BtnSpriteNames[0];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29008);
                break;
            default:
                SWDApplication.UniDebug("DyeType no found");
                break;
        }
    }
    #endregion
    #region 色彩
    public void OnClickExplain()
    {
        //防背鎖
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        // The lock is set even when no page opens; Update clears it on the next frame.
        if (m_Data != null && m_Data.isHaveExplain)
            //開啟配方說明
            SWDApplication.instance.dyeSystem.OpenExplainPaga(m_Data);
    }
    #endregion
    //設置資料
    public override void SetData(IScrollVeiwData iObj)
    {
        // Other data types are ignored, so the row keeps showing its previous data.
        if(iObj is DyeSystem.FormulaItemData)
        {
            m_Data = iObj as DyeSystem.FormulaItemData ;
            //m_Icon
            m_Icon.atlas = ResourceManager.Instance.GetUI(m_Data.AtlasName);
            m_Icon.spriteName = m_Data.SprName;
            //m_NameLabel
            m_NameLabel.text = m_Data.ItemName;
            //染製狀態
            SetTypeStringAndPic(m_Data.e_MakeStatus);
            //色彩搭配
            SetExplainIcon(m_Data.isHaveExplain);
        }
    }
}
