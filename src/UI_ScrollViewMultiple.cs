/*
 * Keeps a small pool of cloned elements and recycles them to show a longer data list in an NGUI
 * scroll view. Initial resets the view, keeps the items that are IScrollVeiwData, clones
 * m_SourceObject once per pooled slot and lays the clones out in rows of m_Line. While the list is
 * longer than m_ShowCount, FixedUpdate watches whether the first or last pooled element is
 * visible. When only one is, elements move from the far end to the near end and take the next data
 * entries, until the target end reaches the first or last entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ScrollViewMultiple : MonoBehaviour {
    #region _Varieable_
    [SerializeField]
    GameObject                          m_SourceObject;
    [SerializeField]
    float                               m_CellWidth;
    [SerializeField]
    float                               m_CellHeight;
    [SerializeField]
    int                                 m_ShowCount;
    [SerializeField]
    int                                 m_PoolSize;
    [SerializeField]
    int                                 m_Line = 1;
    [SerializeField]
    UIGrid.Arrangement                  m_Arrangement;
    [SerializeField]
    float                               m_Threshold = 100f;
    [SerializeField]
    bool                                m_IsPlus;
    [SerializeField]
    bool                                m_IsPlusLine;
    [SerializeField]
    bool                                IsCircle;

    [SerializeField]
    UIScrollView                        m_ScrollView;
    
    Vector4                             m_PosParam;
    Transform                           m_CachedTransform;
    UIPanel                             m_Panel;

    bool                                m_IsLoop;
    int                                 m_DataIndex;
    int                                 m_MaxCount;

    readonly Vector3[]                  m_Corners = new Vector3[4];
    int                                 m_SourceIndex = -1;
    int                                 m_TargetIndex = -1;

    int                                 m_SlidingDirt = 0;
    Vector3                             m_LineOffset;
    Vector3                             m_Offset;

    int                                 m_OffsetDir = 0;
    int                                 m_LineOffsetDir = 0;

    int                                 m_CurrLine;
    int                                 m_DataDir = 1;

    Vector3                             m_TargetPos;

    List<IScrollVeiwData>               m_DataList = new List<IScrollVeiwData>();
    List<IScrollViewElement>            m_Element = new List<IScrollViewElement>();
    #endregion

    #region _Initial_
    void SetView() {
        m_CachedTransform = transform;
        // x and y hold the cell size; z is 1 only for Horizontal and w only for Vertical, so
        // multiplying by z or w keeps one axis. The step between rows uses x*z and y*w, while the
        // spread within a row swaps them.
        m_PosParam = new Vector4(m_CellWidth, m_CellHeight, (m_Arrangement == UIGrid.Arrangement.Horizontal) ? 1 : 0, (m_Arrangement == UIGrid.Arrangement.Vertical) ? 1 : 0);
        // m_OffsetDir signs the step between rows along the scroll axis, and m_LineOffsetDir the
        // step between elements within a row.
        m_OffsetDir = m_IsPlus ? 1 : -1;
        m_LineOffsetDir = m_IsPlusLine ? 1 : -1;

        if (m_ScrollView == null) {
            SWDApplication.UniErrorDebug("UI_ScrollBarLoop:沒有掛UIScrollView不能使用腳本");
            return;
        }
        m_ScrollView.ResetPosition();
        m_Panel = m_ScrollView.GetComponent<UIPanel>();
        if (m_Panel == null) {
            SWDApplication.UniErrorDebug("UI_ScrollBarLoop:沒有掛panel不能使用腳本");
            return;
        }
        m_Panel.cullWhileDragging = true;
        m_Panel.clipOffset = Vector3.zero;
        m_Panel.transform.localPosition = Vector3.zero;
        m_Panel.Refresh();
    }

    public void Initial<T>(List<T> iLoopData, OnSelectElement iSelectDelegate, bool iIsSelectFirst = false) {
        SetView();
        m_IsLoop = false;
        Clear();

        m_DataList.Clear();
        for (int i = 0; i < iLoopData.Count; i++) {
            // Items that are not IScrollVeiwData are dropped, so data indices count only the kept
            // items.
            IScrollVeiwData go = iLoopData[i] as IScrollVeiwData;
            if (go != null) {
                m_DataList.Add(go);
            }
        }

        if (m_Element != null) {
            m_Element.Clear();
        }
        else {
            m_Element = new List<IScrollViewElement>();
        }

        if (m_DataList == null || m_DataList.Count == 0) {
            return;
        }

        // The pool holds every item when the list fits m_ShowCount, which also turns recycling
        // off; otherwise it holds m_PoolSize capped at the item count. Example: with m_ShowCount 6
        // and m_PoolSize 10, 25 items give 10 clones with recycling on, and 8 items give 8.
        int li_Size = m_PoolSize;

        if(m_Panel != null) {
            if (m_DataList.Count <= m_ShowCount) {
                m_IsLoop = false;
                li_Size = m_DataList.Count;
                m_ScrollView.disableDragIfFits = true;
            }
            else {
                if (m_DataList.Count < m_PoolSize) {
                    li_Size = m_DataList.Count;
                }
                m_IsLoop = true;
                m_ScrollView.disableDragIfFits = false;
            }
        }

        for (int i = 0; i < li_Size; i++) {
            if (i > m_DataList.Count - 1) {
                continue;
            }
            GameObject lgo = S_Tools.GameInstantiate(m_SourceObject);
            if (lgo != null) {
                IScrollViewElement lelement = lgo.GetComponent<IScrollViewElement>();
                if (lelement != null) {
                    lelement.SetDelegate(iSelectDelegate);
                    lelement.SetData(m_DataList[i]);
                    lelement.SetDataIndex(i);
                    m_DataIndex = i;
                    lelement.Show();
                    m_Element.Add(lelement);
                }
            }
        }

        // Selecting the first element fires its OnClick, so the delegate runs before the layout
        // below.
        if (iIsSelectFirst && m_Element.Count > 0) {
            m_Element[0].OnClick();
        }
        m_SourceObject.SetActive(false);
        SetUpdeteListItem(m_DataList.Count);
    }

    void SetUpdeteListItem(int iCount) {
        m_MaxCount = iCount;
        if (m_Element != null) {
            int li_Row = 0;
            int li_Line = 0;
            // Elements fill a row of m_Line slots across the scroll axis, and then the next row
            // starts one cell further along it. Example: Horizontal, cells 100 by 80, m_Line 2,
            // m_IsPlus true, m_IsPlusLine false and source at the origin place elements at (0,0),
            // (0,-80), (100,0) and (100,-80).
            Vector3 lv3_Offset = new Vector3(m_OffsetDir * (m_PosParam.x * m_PosParam.z), m_OffsetDir * (m_PosParam.y * m_PosParam.w), 0);
            Vector3 lv3_TargetPos = m_SourceObject.transform.localPosition;

            for (int i = 0; i < m_Element.Count; i++) {
                IScrollViewElement lelement = m_Element[i];
                lelement.Invalidate(true);

                if (li_Line > m_Line - 1) {
                    m_CurrLine++;
                    li_Row++;
                    li_Line = 0;
                    lv3_Offset = new Vector3(m_OffsetDir * (m_PosParam.x * m_PosParam.z * li_Row), m_OffsetDir * (m_PosParam.y * m_PosParam.w * li_Row), 0);
                    lv3_TargetPos = m_SourceObject.transform.localPosition + lv3_Offset;
                }

                Vector2 offset = new Vector2((li_Line * m_PosParam.x * m_LineOffsetDir + m_SourceObject.transform.localPosition.x) * m_PosParam.w, (li_Line * m_PosParam.y * m_LineOffsetDir + m_SourceObject.transform.localPosition.y) * m_PosParam.z);
                m_Element[i].transform.localPosition = new Vector3(offset.x + lv3_TargetPos.x * m_PosParam.z, offset.y + lv3_TargetPos.y * m_PosParam.w, 0);
                m_Element[i].SetLineIndex(li_Line);
                NGUITools.SetActive(lelement.gameObject, i < iCount);
                li_Line++;
            }
        }

        if (m_Panel != null) {
            m_Panel.Refresh();
        }
    }

    /// <summary> 取得目標類型的清單 </summary>
    /// <typeparam name="T"> 目標類型 </typeparam>
    /// <returns> 目標類型清單 </returns>
    public List<T> GetItemList<T>()where T:Component {
        // Results follow the current pool order, which recycling rearranges, and skip elements
        // without a T.
        List<T> li_Items = new List<T>();
        for (int i = 0; i < m_Element.Count; i++) {
            T lele = m_Element[i].GetComponent<T>();
            if (lele != null) {
                li_Items.Add(lele);
            }
        }
        return li_Items;
    }
    #endregion

    #region _Update_
    void FixedUpdate() {
        if (!m_IsLoop) {
            return;//無伸展
        }
        if (m_Element.Count > 1) {
            m_SourceIndex = -1;
            m_TargetIndex = -1;
            m_SlidingDirt = 0;
            int lsourceLelement = 0;
            bool lshowFirst = m_Panel.IsVisible(m_Element[lsourceLelement].Widget);
            bool lshowEnd = m_Panel.IsVisible(m_Element[m_Element.Count - 1].Widget);
            // Both ends visible or both hidden means nothing needs moving; a single visible end
            // tells which way the view was scrolled.
            if (lshowFirst == lshowEnd) {
                return;
            }
            // When the first end is visible, the last element is the source, index 0 is the target
            // and data counts down; a visible last end is the mirror case.
            if (lshowFirst) {
                m_SourceIndex = m_Element.Count - 1;
                m_TargetIndex = 0;
                m_SlidingDirt = -m_OffsetDir;
                m_DataDir = -1;
            }
            else if (lshowEnd) {
                m_SourceIndex = 0;
                m_TargetIndex = m_Element.Count - 1;
                m_SlidingDirt = m_OffsetDir;
                m_DataDir = 1;
            }
            int ltargetIndex = m_Element[m_TargetIndex].GetDataIndex();
            
            // When the element at the target end already holds the first or last data entry, no
            // more data lies that way, so the panel is held within bounds instead of recycling.
            if (ltargetIndex <= 0 || ltargetIndex >= m_MaxCount - 1) {
                m_ScrollView.restrictWithinPanel = true;
                return;
            }
            m_Offset = new Vector3(m_SlidingDirt * (m_PosParam.x * m_PosParam.z), m_SlidingDirt * (m_PosParam.y * m_PosParam.w), 0);
            m_CurrLine = 0;
            int li_Remaining = m_Line;
            m_TargetPos = m_Element[m_TargetIndex].transform.localPosition;
            // When scrolling back while the last element sits partway along its row, only the
            // elements of that partial row are moved. They are placed at the target's own scroll
            // position rather than a row step beyond it.
            if (lshowFirst && m_Element[m_SourceIndex].GetLineIndex() < m_Line - 1) {
                m_CurrLine = m_Element[m_SourceIndex].GetLineIndex();
                li_Remaining = m_CurrLine + 1;
                NotFullSetPosition(li_Remaining);
                return;
            }
            else {
                SetPosition();
            }
        }
    }

    //剩餘補位跟偏移
    void NotFullSetPosition(int iRemaining) {

        if (iRemaining >= 0) {
            Vector3 lsourcePosition = Vector3.zero;
            for (int i = iRemaining - 1; i >= 0; i--) {
                 lsourcePosition = ResetPosition(i, false);
                 SetElementData(i, lsourcePosition);
            }
        }
        m_Panel.Refresh();
    }

    void SetPosition() {
        Vector3 lv3_SourcePosition ;
        // Forward, lines go from 0 upward and each moved element lands at the end. Backward, lines
        // go from m_Line-1 down and each lands at the front, so the new row ends up in line order
        // either way. m_TargetPos was taken before the loop, so all m_Line elements share one new
        // row.
        if (m_DataDir > 0) {
            for (int i = 0; i < m_Line; i++) {
                lv3_SourcePosition = ResetPosition(i, true);
                SetElementData(i, lv3_SourcePosition);
            }
        }
        else {
            for (int i = m_Line - 1; i >= 0; i--) {
                lv3_SourcePosition = ResetPosition(i, true);
                SetElementData(i, lv3_SourcePosition);
            }
        }
        m_Panel.Refresh();
    }

    /// <summary> 回收完畢變更新位置 </summary>
    /// <param name="iIndex"> 目前直欄 </param>
    /// <param name="iIsAddOffset"> 是否加上偏移量 </param>
    /// <returns> 新位置 </returns>
    Vector3 ResetPosition(int iIndex, bool iIsAddOffset) {
        //超出邊界，往下或往右補上一個,iIsAddOffset若是補位則用原始位置
        Vector3 newTargetPos;
        if(iIsAddOffset) {
             newTargetPos = new Vector3((m_TargetPos.x + m_Offset.x) * m_PosParam.z, (m_TargetPos.y + m_Offset.y) * m_PosParam.w, 0);
        }
        else {
            newTargetPos = new Vector3(m_TargetPos.x * m_PosParam.z, m_TargetPos.y * m_PosParam.w, 0);
        }
        m_LineOffset = new Vector3((iIndex * m_PosParam.x * m_LineOffsetDir + m_SourceObject.transform.localPosition.x) * m_PosParam.w, (iIndex * m_PosParam.y * m_LineOffsetDir + m_SourceObject.transform.localPosition.y) * m_PosParam.z, 0);
        return newTargetPos + m_LineOffset;
    }

    /// <summary> 將元件設定跟替換 </summary>
    /// <param name="iLineIndex"> 直欄 </param>
    /// <param name="iPos"> 位置 </param>
    void SetElementData(int iLineIndex, Vector3 iPos) {
        // Each call reads the data index of whatever now sits at the target end, so repeated calls
        // continue the run: scrolling forward, a target holding 9 gives 10, then 11. Past either
        // end of the data nothing moves and the panel is restricted again.
        IScrollViewElement lsourceLelement = m_Element[m_SourceIndex];
        m_DataIndex = m_Element[m_TargetIndex].GetDataIndex();
        m_DataIndex = m_DataIndex + m_DataDir;

        if (m_DataIndex < 0 || m_DataIndex > m_MaxCount - 1) {
            m_ScrollView.restrictWithinPanel = true;
            return;
        }
        m_ScrollView.restrictWithinPanel = false;
        // Removing at the source before inserting keeps the indices valid. With source 0 and
        // target Count-1, the list is one shorter after RemoveAt, so the insert appends at the
        // end.
        m_Element.RemoveAt(m_SourceIndex);
        lsourceLelement.Show();
        lsourceLelement.SetLineIndex(iLineIndex);
        lsourceLelement.transform.localPosition = iPos;
        lsourceLelement.SetDataIndex(m_DataIndex);
        lsourceLelement.SetData(m_DataList[m_DataIndex]);
        m_Element.Insert(m_TargetIndex, lsourceLelement);
    }
    #endregion

    void Clear() {
        if (m_Element != null) {
            for (int i = 0; i < m_Element.Count; i++) {
                // Destroys the pooled clones as well as the list entries, so Initial can rebuild
                // the pool.
                Destroy(m_Element[i].gameObject);
            }
            m_Element.Clear();
        }
    }
}
