/*
 * Adds operations to a wrapping scroll list that move its child items and refill them from their
 * positions. Every method works on the base class's mChildren list. GetChilds hands out that same
 * list, so the sort in SeletIndex reorders the base list itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContentEX : UIWrapContent390
{

    public delegate void OnResetChildPosition();

    public OnResetChildPosition onResetChildPosition;

    /// <summary>
    /// Shifts each child one full list length along the scroll axis, then calls WrapContent. With 5
    /// children and itemSize 100, each child moves +500 on x or y.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Vector3 pos = mChildren[i].gameObject.transform.localPosition;
            if (mHorizontal)
            {
                pos.x += itemSize * mChildren.Count;
            }
            else
            {
                pos.y += itemSize * mChildren.Count;
            }
            mChildren[i].gameObject.transform.localPosition = pos;
        }
        WrapContent();
    }

    /// <summary>
    /// Child i goes to i * itemSize on x, or to -i * itemSize on y, so child 2 at itemSize 100 sits
    /// at y = -200. The callback runs last, after every item has been refilled.
    /// </summary>
    public void ResetChildPosition()
    {
        for (int i = 0; i != mChildren.Count; ++i)
        {
            mChildren[i].localPosition = (mHorizontal) ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            mChildren[i].gameObject.SetActive(true);
        }
        mScroll.ResetPosition();
        UpdateAllItem();
        if (onResetChildPosition != null)
        {
            onResetChildPosition();
        }
    }

    /// <summary>
    /// 刷新所有item
    /// </summary>
    public void UpdateAllItem()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            UpdateItem(mChildren[i], i);
        }
    }

    public List<Transform> GetChilds()
    {
        return mChildren;
    }

    public void SeletIndex(int index, int type)
    {
        List<Transform> childs = GetChilds();
        childs.Sort(SortByLocaltionY);
        // Index 12 gives 12 + 3 - 10 = 5, so every child moves down by 5 * itemSize. The loop
        // reads mChildren, which is the list just sorted, so the bound index follows ascending y.
        int m_FirstIndex = index + 3 - 10;

        int mchildrcount = childs.Count;
        for (int i = 0; i < mchildrcount; i++)
        {
            Transform trans = mChildren[i];
            trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y - m_FirstIndex * itemSize, trans.localPosition.z);
            UpdateItem(trans, i);
        }
        SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Orders by ascending local y, so the lowest child comes first. A pair containing null
    /// compares as equal.
    /// </summary>
    private static int SortByLocaltionY(Transform t1, Transform t2)
    {
        if (t1 == null || t2 == null) { return 0; }
        if (t1.localPosition.y != t2.localPosition.y)
        {
            return t1.localPosition.y.CompareTo(t2.localPosition.y);
        }
        else
        {
            return 1;
        }
    }
}
