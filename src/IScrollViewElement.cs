using UnityEngine;

/// <summary>
/// The base class for pooled scroll cells. It holds the bound data, its data index and its line
/// within a row or column.
/// </summary>
public class IScrollViewElement : MonoBehaviour {
    protected IScrollVeiwData   pe;
    int                         m_DataIndex;
    int                         m_LineIndex;
    UIPanel                     m_Panel;

    #region _元件_
    [SerializeField]
    UIWidget                    m_Widget;
    #endregion

    #region _存取器_
    /// <summary>
    /// The panel is cached lazily from the widget and filled on first access by Widget or Panel.
    /// </summary>
    public UIPanel Panel {
        get {
            if (m_Panel == null && Widget != null) {
                m_Panel = Widget.panel;
            }
            return m_Panel;
        }
    }

    /// <summary>
    /// Returns false when no UIWidget is on the object, so the cell is treated as off-screen.
    /// </summary>
    public bool isVisible {
        get {
            if (m_Widget == null) {
                m_Widget = GetComponent<UIWidget>();
            }
            if (m_Widget == null) {
                return false;
            }
            return m_Widget.isVisible;
        }
    }

    public UIWidget Widget {
        get {
            if (m_Widget == null) {
                m_Widget = GetComponent<UIWidget>();
                if (m_Widget != null) {
                    m_Panel = m_Widget.panel;
                }
            }
            return m_Widget;
        }
    }
    #endregion

    #region _public function_

    /// <summary> 設定目標事件 </summary>
    /// <param name="iDelegate"> 目標事件 </param>
    public void SetDelegate(OnSelectElement iDelegate) {
        // Null is ignored, so an earlier handler cannot be cleared here.
        if(iDelegate != null) {
            m_SelectDelegate = iDelegate;
        }
    }

    //於子物件OnClick時呼叫
    public virtual void OnClick() {
        if(m_SelectDelegate != null) {
            m_SelectDelegate(this);
        }
    }

    /// <summary> 設定Data Index </summary>
    /// <param name="iIndex"> Index </param>
    public void SetDataIndex(int iIndex) {
        m_DataIndex = iIndex;
    }

    /// <summary> 取得Data Index </summary>
    /// <returns> Data Index </returns>
    public int GetDataIndex() {
        return m_DataIndex;
    }

    /// <summary> 設定目前行 </summary>
    /// <param name="iLineIndex"> 行數 </param>
    public void SetLineIndex(int iLineIndex) {
        m_LineIndex = iLineIndex;
    }

    /// <summary> 取得目前行 </summary>
    /// <returns> 目前行 </returns>
    public int GetLineIndex() {
        return m_LineIndex;
    }

    /// <summary> SetData 設定資料 </summary>
    /// <param name="iObj"> Data物件 </param>
    public virtual void SetData(IScrollVeiwData iObj) {
        pe = iObj;
    }

    /// <summary> GetData 取得資料 </summary>
    /// <returns> Data物件 </returns>
    public virtual IScrollVeiwData GetData() {
        return pe;
    }

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Forwards to the widget so the panel redraws it after a move or data change.
    /// </summary>
    public void Invalidate(bool iIsVisible) {
        if(Widget != null) {
            Widget.Invalidate(iIsVisible);
        }
    }
    #endregion

    #region _Event_
    /// <summary> OnSelectElement 目標事件，在元件被點擊後呼叫 </summary>
    protected event OnSelectElement m_SelectDelegate;
    #endregion
}
