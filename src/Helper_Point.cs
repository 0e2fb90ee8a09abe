/*
 * Marks a page indicator as focused or not by swapping its sprite and scaling it with iTween.
 */
using UnityEngine;

public class Helper_Point : MonoBehaviour {
    [SerializeField]
    private UISprite m_UISprTexture;    //圖片顯示

    [SerializeField]
    private string m_Sprname_Normal;    //圖片顯示(一般)

    [SerializeField]
    private string m_Sprname_Focus; //圖片顯示(焦點)

    [SerializeField]
    private iTween.EaseType m_EaseType = iTween.EaseType.linear;

    //設置焦點
    public void SetFocus(bool isFocus) {
        if (m_UISprTexture == null) {
            return;
        }
        m_UISprTexture.spriteName = isFocus ? m_Sprname_Focus : m_Sprname_Normal;
        // This sets iTween's global default ease, which later tweens without their own ease also
        // use. The sprite then scales to 1.2 when focused, or back to 1, over 0.35 s.
        iTween.Defaults.easeType = m_EaseType;
        iTween.ScaleTo(m_UISprTexture.gameObject, isFocus ? new Vector3(1.2f, 1.2f, 1) : Vector3.one, 0.35f);
    }
}
