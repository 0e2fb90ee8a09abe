// Replaces the UIBetterGrid NGUI add-on, a grid for scroll lists: SortBasedOnScrollMovement puts its
// children in screen order (top to bottom, then left to right) by their positions.
using System.Collections.Generic;
using UnityEngine;

public class UIBetterGrid : MonoBehaviour
{
    public void SortBasedOnScrollMovement()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            children.Add(transform.GetChild(i));
        children.Sort((a, b) => a.localPosition.y != b.localPosition.y ? b.localPosition.y.CompareTo(a.localPosition.y) : a.localPosition.x.CompareTo(b.localPosition.x));
        for (int i = 0; i < children.Count; i++)
            children[i].SetSiblingIndex(i);
    }
}
