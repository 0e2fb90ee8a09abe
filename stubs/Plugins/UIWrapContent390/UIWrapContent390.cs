// Replaces the UIWrapContent390 NGUI add-on: the children of a scroll view's content sit in cells of
// itemSize along one line; a child that leaves the panel's clip area by more than half the line is
// moved to the other end, and onInitializeItem is asked to fill it for its new index.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent390 : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    // With minIndex equal to maxIndex the line has no ends.
    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    protected UIScrollView mScroll;
    protected bool mHorizontal;
    protected List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
    }

    protected virtual void LateUpdate()
    {
        WrapContent();
    }

    // Lists the children in their order along the line, by position.
    public void SortBasedOnScrollMovement()
    {
        for (Transform t = transform.parent; t != null && mScroll == null; t = t.parent)
            mScroll = t.GetComponent<UIScrollView>();
        if (mScroll != null)
            mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++)
            mChildren.Add(transform.GetChild(i));
        if (mHorizontal)
            mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else
            mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
    }

    public void WrapContent()
    {
        if (mScroll == null || mChildren.Count == 0)
            return;
        UIPanel panel = mScroll.panel;
        Vector4 clip = panel.baseClipRegion;
        Vector2 offset = panel.clipOffset;
        // The clip centre in this object's space.
        Vector3 center = transform.InverseTransformPoint(panel.transform.TransformPoint(new Vector3(clip.x + offset.x, clip.y + offset.y, 0f)));
        float line = itemSize * mChildren.Count;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform child = mChildren[i];
            Vector3 pos = child.localPosition;
            float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
            float shift = distance < -line * 0.5f ? line : distance > line * 0.5f ? -line : 0f;
            if (shift == 0f)
                continue;
            Vector3 moved = mHorizontal ? new Vector3(pos.x + shift, pos.y, pos.z) : new Vector3(pos.x, pos.y + shift, pos.z);
            int realIndex = RealIndex(moved);
            if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex))
                continue;
            child.localPosition = moved;
            UpdateItem(child, i);
        }
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
            onInitializeItem(item.gameObject, index, RealIndex(item.localPosition));
    }

    private int RealIndex(Vector3 pos)
    {
        return mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(-pos.y / itemSize);
    }
}
