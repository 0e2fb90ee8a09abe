/*
 * Scales a name box up while it is pressed and back down on release, animating over several frames
 * in Update.
 */
using UnityEngine;

public class Explore_NPCInformation : MonoBehaviour{
    // 畫作圖片
    [SerializeField]
    private UISprite    m_UISprHead;

    // 名稱介面
    [SerializeField]
    private GameObject  m_NameBoxGO;
    // 名稱內容
    [SerializeField]
    private UILabel     m_UILabName;

    private bool        m_IsTouchDown;
    private bool        m_Executing;

    /// <summary>
    /// Scale factor between 0 and 1; at 6 per second a full grow or shrink takes about 1/6 s, and
    /// it snaps to exactly 0 or 1 at the end.
    /// </summary>
    private float       m_NameBoxProp;

    public void OnPress(bool isDown) {
        m_IsTouchDown   = isDown;
        // Each press or release restarts the animation, which Update stops once the target scale
        // is reached.
        m_Executing     = true;
    }

    void Update() {
        if (m_NameBoxGO != null && m_Executing) {
            if(!m_IsTouchDown){
                if (m_NameBoxProp > 0f) {
                    m_NameBoxProp -= Time.deltaTime * 6f;
                    m_NameBoxGO.transform.localScale = (Vector3.one * m_NameBoxProp);
                } else {
                    m_NameBoxGO.transform.localScale = Vector3.zero;
                    m_Executing = false;
                }
            }else if(m_IsTouchDown == true){
                if (m_NameBoxProp < 1f) {
                    m_NameBoxProp += Time.deltaTime * 6f;
                    m_NameBoxGO.transform.localScale = (Vector3.one * m_NameBoxProp);
                }else {
                    m_NameBoxGO.transform.localScale = Vector3.one;
                    m_Executing = false;
                }
            }
        }
    }
}
