/*
 * Lays a fixed set of NGUI widgets out in a row or column under a scroll view and, when looping is
 * on, recycles them during scrolling so a longer data list can be shown with few widgets. Initial
 * copies the widget list, optionally wires up clicks, and stores the callbacks; it then places the
 * widgets and fills each one through the item-change callback. Each widget's name holds its data
 * index as an integer string, and both click handling and LateUpdate parse it, so the name must
 * stay numeric. LateUpdate moves the off-screen end widget to the opposite end and asks the
 * callback to refill it with the next index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ScrollBarLoop : MonoBehaviour
{
    public delegate void OnClickItem(GameObject iObj, int iIndex);
    public delegate void OnItemChange(GameObject iObj, int iDataIndex);

    /// <summary>
    /// x and y hold the cell size, while z is 1 only for a horizontal arrangement and w is 1 only
    /// for a vertical one, so multiplying by them keeps each step on one axis.
    /// </summary>
    private Vector4 m_PosParam;//cellWidth, cellHeight

    private Transform m_CachedTransform;
    private List<UIWidget> m_Widgets;
    private UIScrollView m_ScrollView;
    private UIPanel m_Panel;
    private int m_MaxCount;
    private int m_StarIndex;
    private bool m_IsLoop;
    [SerializeField]
    private float m_CellWidth;
    [SerializeField]
    private float m_CellHeight;
    [SerializeField]
    private UIGrid.Arrangement m_Arrangement;
    [SerializeField]
    private bool m_IsPlus = false;

    private OnClickItem m_OnClickItemCallback;
    private OnItemChange m_OnItemChageCallback;

    void Awake()
    {
        m_CachedTransform = transform;
        m_Widgets = new List<UIWidget>();
        m_PosParam = new Vector4(m_CellWidth, m_CellHeight, m_Arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0, m_Arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);

        m_ScrollView = m_CachedTransform.parent.GetComponent<UIScrollView>();
        if (m_ScrollView == null)
        {
            SWDApplication.UniErrorDebug("UI_ScrollBarLoop:沒有掛UIScrollView不能使用腳本");
            return;
        }
        m_ScrollView.ResetPosition();
        m_Panel = m_ScrollView.GetComponent<UIPanel>();
        if (m_Panel == null)
        {
            SWDApplication.UniErrorDebug("UI_ScrollBarLoop:沒有掛panel不能使用腳本");
            return;
        }
		m_Panel.cullWhileDragging = true;
    }

    public void Initial(List<UIWidget> iList, bool iIsCanClick, int iDataCount, OnItemChange iItemChange, OnClickItem iClickItem, bool iIsLoop)
    {
        m_IsLoop = iIsLoop;
        // Recycling relies on the panel's visibility tests, so looping is turned off when there is
        // no panel.
        if (m_Panel == null)
            m_IsLoop = false;
        if (m_Widgets != null)
            m_Widgets.Clear();
        else
        {
            m_Widgets = new List<UIWidget>();
        }
        for (int i = 0; i < iList.Count; ++i)
        {
            m_Widgets.Add(iList[i]);
            if (iIsCanClick)
            {
                BoxCollider l_BoxCollider = iList[i].GetComponent<BoxCollider>();
                if (l_BoxCollider == null)
                    l_BoxCollider = iList[i].gameObject.AddComponent<BoxCollider>();

                iList[i].autoResizeBoxCollider = true;

                UIEventListener l_ListLis = iList[i].GetComponent<UIEventListener>();
                if (l_ListLis == null)
                    l_ListLis = iList[i].gameObject.AddComponent<UIEventListener>();
                l_ListLis.onClick = OnClickListItem;
            }
        }
        SetDelegate(iItemChange, iClickItem);
        SetUpdeteListItem(iDataCount);
    }

    private void SetUpdeteListItem(int iCount)
    {
        m_StarIndex = 0;
        m_MaxCount = iCount;
        if (m_Widgets != null)
        {
            for (int i = 0; i < m_Widgets.Count; ++i)  //一開始就已經對實際需要的物件數做控制  在物件數已知前需要先排序
            {
                UIWidget iWidget = m_Widgets[i];
                iWidget.name = i.ToString();
                iWidget.Invalidate(true);
                OnItemChageCallback(iWidget.gameObject, i);
                // Example: a vertical arrangement with cell height 100 gives widget 2 an offset of
                // (0, 200, 0), which is flipped to (0, -200, 0) unless m_IsPlus is set. The offset
                // is added to the widget's current local position.
                Vector3 l_Pos = new Vector3((i * (m_PosParam.x * m_PosParam.z)), (i * (m_PosParam.y * m_PosParam.w)), 0f);
                if(!m_IsPlus)
                    l_Pos = -l_Pos;
                m_Widgets[i].transform.localPosition = m_Widgets[i].transform.localPosition + l_Pos;
                // Widgets past the data count are hidden, so three data rows spread over five
                // widgets show only widgets 0 to 2.
                NGUITools.SetActive(iWidget.gameObject, i < iCount);
            }
        }
        // Clearing the clip offset and the panel position returns the scroll view to its start.
        m_Panel.clipOffset = Vector2.zero;
        m_Panel.cachedTransform.localPosition = Vector3.zero;
        m_Panel.Refresh();
    }

    public List<T> GetItemList<T>() where T:Component
    {
        List<T> l_Item = new List<T>();
        for (int i = 0; i < m_Widgets.Count; i++)
        {
            T comp = m_Widgets[i].GetComponent<T>();
            if (comp != null)
            {
                l_Item.Add(comp);
            }
        }
        return l_Item;
    }

    private void SetDelegate(OnItemChange iItemChange, OnClickItem iClickItem)
    {
        m_OnItemChageCallback = null;
        m_OnClickItemCallback = null;
        if (iItemChange != null)
            m_OnItemChageCallback = iItemChange;
        if (iClickItem != null)
            m_OnClickItemCallback = iClickItem;
    }
    //可被點擊？
    private void OnClickListItem(GameObject iObj)
    {
        int l_Index = 0;

        if (iObj != null)
        {
            l_Index = int.Parse(iObj.name);
            if (m_OnClickItemCallback != null)
            {
                m_OnClickItemCallback.Invoke(iObj, l_Index);
            }
        }
    }

    private void OnItemChageCallback(GameObject iObj, int iDataIndex)
    {
        if (iObj != null)
        {
            if (m_OnItemChageCallback != null)
            {
                m_OnItemChageCallback.Invoke(iObj, iDataIndex);
            }
        }
    }

    void LateUpdate()
    {
        if (!m_IsLoop)
        {
            return;
        }
        // Recycling needs at least two widgets, one at each end of the list.
        if (m_Widgets.Count > 1)//目前的GameObject數量是否大於1 (內建limit值不可小於1，所以這邊的數量會需要大於1個GoPos才有效)
        {
            int l_Start = -1;
            int l_End = -1;
            int l_Tmp = 0;
            int l_Index = 0;

            bool l_Sbegin = m_Panel.IsVisible(m_Widgets[0]);//最前面的obj是否可視
            bool l_Send = m_Panel.IsVisible(m_Widgets[m_Widgets.Count - 1]);//最後面的obj是否可視
            // When both end widgets are visible, or both are hidden, no recycle is needed this
            // frame.
            if (l_Sbegin == l_Send)
                return;

            if (l_Sbegin)//前面看到 -> 設定後到前
            {
                l_Start = m_Widgets.Count - 1;
                l_End = 0;
                l_Tmp = 1;
            }
            else if (l_Send)//後面看到-> 設定前到後
            {
                l_Start = 0;
                l_End = m_Widgets.Count - 1;
                l_Tmp = -1;
            }
            int l_IndexS = int.Parse(m_Widgets[l_Start].name);
            int l_IndexE = int.Parse(m_Widgets[l_End].name);
            // l_IndexE is the data index of the end widget that stays in place. When it is the
            // first or last data index, recycling stops and the scroll view goes back to
            // restricting movement within the panel.
            if (l_IndexE <= 0 || l_IndexE >= m_MaxCount - 1)
            {
                m_ScrollView.restrictWithinPanel = true;
                return;
            }
            m_ScrollView.restrictWithinPanel = false;
            if (l_Start > -1)
            {
                UIWidget iBack = m_Widgets[l_Start];
                Vector3 l_Pos = new Vector3((l_Tmp * (m_PosParam.x * m_PosParam.z)), (l_Tmp * (m_PosParam.y * m_PosParam.w)), 0f);
                // The moved widget is placed one cell beyond the opposite end and then moved to
                // that end of the list, which keeps list order equal to screen order.
                iBack.transform.localPosition = m_Widgets[l_End].transform.localPosition + l_Pos;
                m_Widgets.RemoveAt(l_Start);
                m_Widgets.Insert(l_End, iBack);
                //設定index值
                int iReg = l_IndexS > l_IndexE ? l_IndexE - 1 : l_IndexE + 1; 
                // Example: with widgets named 5 to 9 and the first one visible, l_IndexS is 9 and
                // l_IndexE is 5, so the moved widget becomes index 4; with the last one visible,
                // it becomes index 10. The callback is skipped when the widget already carries
                // that index.
                if (iBack.name == iReg.ToString())
                    return;
                iBack.name = iReg.ToString();
                OnItemChageCallback(iBack.gameObject, iReg);
            }
        }
    }
}
