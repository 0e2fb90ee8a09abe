/*
 * Base class for one recipe box in the craft grid. Initail copies a BoxContent into the icon,
 * name, status text and explain icon, and remembers the grid index and the manager. A click
 * reports that index to CraftUIManager.SetBoxFocus, and subclasses decide what focusing does. The
 * explain button resolves the product's group from item data, picks a matching group handler, and
 * fills the explanation page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 合成選項(單一)
/// </summary>
public abstract class Craft_Box : MonoBehaviour {
    /// <summary>
    /// Set by Initail; OnClickExplain does nothing while it is null.
    /// </summary>
    public CraftUIManager.BoxContent m_Content;
    /// <summary>
    /// 說明物件
    /// </summary>
    [SerializeField]
    private GameObject m_Explain_Icon = null;
    /// <summary>
    /// 說明頁
    /// </summary>
    [SerializeField]
    private Craft_DetailPageExplainPage m_ExplainPage = null;
    /// <summary>
    /// 畫面位置
    /// </summary>
    public int m_Index;
    /// <summary>
    /// icon物件
    /// </summary>
    [SerializeField]
    private UISprite m_Icon = null;
    //三大行的文字敘述
    /// <summary>
    /// 合成名稱
    /// </summary>
    [SerializeField]
    private UILabel m_CraftName = null;
    /// <summary>
    /// 製作狀態文字
    /// </summary>
    [SerializeField]
    private UILabel m_MakeTypeName = null;
    // Sprite
    /// <summary>
    /// 按鈕的sprite
    /// </summary>
    [SerializeField]
    private UISprite m_BtnSprite = null;
    /// <summary>
    /// 圖片命名集
    /// </summary>
    [SerializeField]
    private List<string> m_BtnSpriteNames = null;

    /// <summary>
    /// Grey tint applied to Immature boxes; the colour is reset to white on each status update.
    /// </summary>
    private Color m_ImmatureColor = new Color(0.80f, 0.80f, 0.80f);

    private CraftUIManager m_UIManager = null;
    /// <summary>
    /// 物件初始化
    /// </summary>

    public void Initail( CraftUIManager ui,  CraftUIManager.BoxContent iContent, int iIndex)
    {
        // The index is the position in CreateBox's list and must match CraftUIManager.m_AllBoxs
        // for SetBoxFocus to find this box. Because CreateBox reuses one template for item 0,
        // every field set here is overwritten on each rebuild.
        m_Index = iIndex;
        m_UIManager = ui;
        m_Content = iContent;
        
        m_Icon.atlas = iContent.atlas;
        m_Icon.spriteName = iContent.sprName;

        m_CraftName.text = iContent.boxName;
        //字串 未/可以/已完成
        SetTypeStringAndPic(iContent.MakeStatus);
        if (m_Explain_Icon != null)
        {
            m_Explain_Icon.SetActive(iContent.isHaveExplain);
        }
    }
    /// <summary>
    /// 設置圖示開關
    /// </summary>
    public void SetExplainIcon(bool iIsEnable)
    {
        if (m_Explain_Icon != null)
        {
            m_Explain_Icon.SetActive(iIsEnable);
        }
    }
    /// <summary>
    /// 焦點切換
    /// </summary>
    /// <param name="iIsFocuce"></param>
    public abstract void FocuceSwitch(bool iIsFocuce , Action<object> iCallback);
    /// <summary>
    /// 點擊物件
    /// </summary>
    private void OnClick()
    {
        // Does nothing before Initail has supplied the manager.
        if (m_UIManager != null)
        {
            m_UIManager.SetBoxFocus(m_Index);
        }
    }
    /// <summary>
    /// 切換字樣和圖片用的
    /// </summary>
    /// <param name="ie_Type"></param>
    private void SetTypeStringAndPic(CraftSystem.ENUM_MakeStatus ie_Type)
    {
        // The colour is reset first so a reused box loses the grey tint of an earlier Immature
        // status. m_BtnSpriteNames needs at least two entries: index 1 is used for Shortage, index
        // 0 for the other statuses.
        m_BtnSprite.color = Color.white;
        switch (ie_Type)
        {
            case CraftSystem.ENUM_MakeStatus.Allow:        //可製作
                m_BtnSprite.spriteName = m_BtnSpriteNames[0];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29004);
                break;
            case CraftSystem.ENUM_MakeStatus.Shortage:     //無材料可製作
                m_BtnSprite.spriteName = m_BtnSpriteNames[1];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29005);
                break;
            case CraftSystem.ENUM_MakeStatus.Immature:     //等級不足
                m_BtnSprite.spriteName = m_BtnSpriteNames[0];
                m_BtnSprite.color = m_ImmatureColor;
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29006);
                break;
            case CraftSystem.ENUM_MakeStatus.Already:      //已收集
                m_BtnSprite.spriteName = m_BtnSpriteNames[0];
                m_MakeTypeName.text = SentenceManager.GetSystemSentence(29008);
                break;
            // An unknown status leaves the previous sprite and text in place and only logs.
            default:
                SWDApplication.UniDebug("CraftType no found");
                break;
        }
    }
    /// <summary>
    /// 點擊說明
    /// </summary>
    public void OnClickExplain()
    {
        // Each missing piece (content, page, recipe template or handler) ends the click without
        // any effect.
        if (m_Content == null || m_ExplainPage == null)
        {
            return;
        }
        S_Craft_Tmp _STmp = GameDataDB.CraftDB.GetData(m_Content.GUID);
        if (_STmp == null)
        {
            return;
        }
        IGroupHandler handler = this.GetGroupHandler(_STmp.ProductItemType, _STmp.ProductItemGUID);
        if (handler == null)
        {
            return;
        }
        // The handler redraws this box's own icon for the product before the page opens.
        handler.SetItemUI(_STmp.ProductItemType, _STmp.ProductItemGUID, m_Icon);
        m_ExplainPage.Initial(_STmp, handler);
    }
    /// <summary>
    /// 取得適合的Handler
    /// </summary>
    /// <param name="awardType"></param>
    /// <param name="GUID"></param>
    /// <returns></returns>
    private IGroupHandler GetGroupHandler(ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        // MAX, the fallback from GetGroup, matches no case and yields null.
        ENUM_CraftGroup Group = this.GetGroup(awardType, GUID);
        switch (Group)
        {
            case ENUM_CraftGroup.ENUM_CraftGroup_Item:
                return new GroupHandler_Item();
            case ENUM_CraftGroup.ENUM_CraftGroup_Clothes:
                return new GroupHandler_Clothes();
            case ENUM_CraftGroup.ENUM_CraftGroup_Furniture:
                return new GroupHandler_Furniture();
            case ENUM_CraftGroup.ENUM_CraftGroup_Activity:
                return new GroupHandler_Activity();
        }
        return null;
    }
    /// <summary>
    /// 取得群組
    /// </summary>
    /// <param name="awardType"></param>
    /// <param name="GUID"></param>
    /// <returns></returns>
    private ENUM_CraftGroup GetGroup(ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        // GUID 0 means no product and maps to MAX.
        if (GUID == 0)
        {
            return ENUM_CraftGroup.MAX;
        }
        switch (awardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                //道具
                S_Item_Tmp stmp1 = GameDataDB.ItemDB.GetData(GUID);
                if (stmp1 != null)
                {
                    // Furniture-type items go to the furniture group and all other items to the
                    // item group. A missing item template logs here and again after the switch,
                    // then returns MAX. The clothes award type maps directly, and any other award
                    // type falls through to MAX.
                    if (stmp1.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                    {
                        return ENUM_CraftGroup.ENUM_CraftGroup_Furniture;
                    }
                    else
                    {
                        return ENUM_CraftGroup.ENUM_CraftGroup_Item;
                    }
                }
                else
                {
                    SWDApplication.UniWarningDebug("ERROR:取群組失敗，找不到道具樣版! 編號:" + GUID);
                }
                break;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                //服裝
                return ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        }
        SWDApplication.UniWarningDebug("ERROR:找不到歸屬群組!");
        return ENUM_CraftGroup.MAX;
    }
}
