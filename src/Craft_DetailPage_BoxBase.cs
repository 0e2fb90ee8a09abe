using UnityEngine;

/// <summary>
/// Base for the material and product boxes on the detail page. A GUID of 0 marks an empty box.
/// </summary>
public abstract class Craft_DetailPage_BoxBase : MonoBehaviour {

    /// <summary>
    /// 元件類別
    /// </summary>
    public enum ENUM_Type { 
        /// <summary>
        /// 消耗道具
        /// </summary>
        Consumable, 

        /// <summary>
        /// 需求道具
        /// </summary>
        Necessity, 

        /// <summary>
        /// 產出道具
        /// </summary>
        Product 
    }

    /// <summary>
    /// 持有數量
    /// </summary>
    [SerializeField]
    protected UILabel m_UILabItemCount = null;

    /// <summary>
    /// 道具圖示
    /// </summary>
    [SerializeField]
    protected UISprite m_UISprItem = null;

    /// <summary>
    /// 類別編號
    /// </summary>
    public int GUID { get; private set; }

    /// <summary>
    /// 類別
    /// </summary>
    public ENUM_DrawingBoxDataAwardType awardType { get; private set; }

    /// <summary>
    /// 元件類型
    /// </summary>
    public ENUM_Type boxType { get; private set; }

    Callback<Craft_DetailPage_BoxBase> m_OnClick;
    IGroupHandler m_GroupHandler = null;

    /// <summary>
    /// 設置回調
    /// </summary>
    /// <param name="onClick"></param>
    public void SetCallBack(Callback<Craft_DetailPage_BoxBase> onClick) {
        m_OnClick = onClick;
    }

    /// <summary>
    /// 外部設置資料
    /// </summary>
    /// <param name="GUID"></param>
    /// <param name="awardType"></param>
    public void SetData(int GUID, ENUM_DrawingBoxDataAwardType awardType, ENUM_Type boxType, IGroupHandler groupHandler) {
        //設置基本資訊
        this.GUID = GUID;
        // A missing handler is treated like an empty slot: the GUID becomes 0 and the box is
        // cleared.
        if (groupHandler == null) {
            this.GUID = 0;
        }
        if (this.GUID == 0) {
            Clear();
            return;
        }
        // Type, box type and handler are set only for a valid GUID; an empty box keeps the values
        // from its last use.
        this.awardType = awardType;
        this.boxType = boxType;
        m_GroupHandler = groupHandler;
        //設置固定顯示的UI
        SetFixedUI(groupHandler);        
    }

    /// <summary>
    /// 設置“固定”顯示UI
    /// </summary>
    /// <param name="groupHandler"></param>
    protected virtual void SetFixedUI(IGroupHandler groupHandler) {
        // SetItemUI returns true on failure, so the default of true clears the box when there is
        // no handler.
        bool fool = true;
        if (m_GroupHandler != null) {
            fool = m_GroupHandler.SetItemUI(awardType, GUID, m_UISprItem);
        }
        if (fool) {
            //失敗
            GUID = 0;
            Clear();
        }
    }

    /// <summary>
    /// 外部源源設置數量資料
    /// </summary>
    /// <param name="count"></param>
    public void SetCountData(int count,int amount) {
        // Empty or failed boxes stay cleared on every quantity change instead of showing counts.
        if (GUID <= 0) {
            Clear();
            return;
        }
        //設置外部傳入的計算UI
        SetCountUI(count, amount, m_GroupHandler);
    }

    /// <summary>
    /// 設置ICON
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="sprName"></param>
    protected void SetICON(UIAtlas atlas, string sprName) {
        if (m_UISprItem == null) {
            return;
        }
        m_UISprItem.atlas = atlas;
        m_UISprItem.spriteName = sprName;
    }

    /// <summary>
    /// 設置次數
    /// </summary>
    /// <param name="text"></param>
    protected void SetCount(string text) {
        if (m_UILabItemCount != null) {
            m_UILabItemCount.text = text;
        }
    }

    /// <summary>
    /// 設置次數
    /// </summary>
    /// <param name="count"></param>
    protected abstract void SetCountUI(int count, int amount, IGroupHandler groupHandler);

    /// <summary>
    /// 點擊
    /// </summary>
    public void OnClick() {
        if (m_OnClick != null) {
            m_OnClick(this);
        }
    }

    /// <summary>
    /// 清除
    /// </summary>
    public virtual void Clear() {}
}
