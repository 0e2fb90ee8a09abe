/*
 * Each frame, asks the label to resize its collider whenever the collider's bounds differ in width
 * or height from the label's size; both components are fetched again on every enable.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class AutoMatchLabelCollider : MonoBehaviour
{

    UILabel _lab;
    Collider _col;

    void OnEnable()
    {
        _lab = this.gameObject.GetComponent<UILabel>();
        _col = this.gameObject.GetComponent<Collider>();
    }

    void Update()
    {

        if (_col == null || _lab == null) return;
        if (_lab.width != _col.bounds.size.x || _lab.height != _col.bounds.size.y)
        {
            _lab.ResizeCollider();
        }
    }
}
