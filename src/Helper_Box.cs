/*
 * One help page: SetContent fills the picture and text, SetPoint links the indicator that SetFocus
 * passes focus to, and horizontal drags raise onDrag with a direction.
 */
using UnityEngine;

public class Helper_Box : MonoBehaviour {
    [SerializeField]
    private UISprite m_UISprPicture;    //圖說圖片
    [SerializeField]
    private UILabel m_UILabText;        //圖說文字

    private Helper_Point m_Point;   //下方點

    public delegate void OnDragHandler(bool isLeft);                            //拖曳事件委託
    public OnDragHandler onDrag {
        get;
        set;
    }

    //設置內容
    public void SetContent(UIAtlas atlas, string text) {
        if (m_UISprPicture != null && atlas != null) {
            m_UISprPicture.atlas = atlas;
            // The sprite name is the atlas's own name, so the picture shows only if the atlas has
            // a sprite of that name.
            m_UISprPicture.spriteName = atlas.name;
        }

        if (m_UILabText != null) {
            m_UILabText.text = text;
        }
    }

    //設置下方點
    public void SetPoint(Helper_Point point) {
        m_Point = point;
    }

    //設置焦點
    public void SetFocus(bool isFocus) {
        if (m_Point != null) {
            m_Point.SetFocus(isFocus);
        }
    }

    //拖曳事件
    private void OnDrag(Vector2 delta) {
        if (onDrag == null) {
            return;
        }

        // Only movements of more than 15 units per event count: delta.x 20 calls onDrag(true), -20
        // calls onDrag(false), and 10 does nothing.
        if (delta.x > 15.0f) {
            onDrag(true);
        }

        if (delta.x < -15.0f) {
            onDrag(false);
        }
    }
}
