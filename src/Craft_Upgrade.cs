/*
 * Shows a level-up popup with the previous and new level. It plays its animation, then fades in
 * the info panel and the button together. Clicking fades out the info panel and the animation
 * object, runs the stored callback and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Craft_Upgrade : MonoBehaviour {

    [SerializeField]
    AnimationListen m_AnimListen = null;

    /// <summary>
    /// 顯示前等級Label
    /// </summary>
    [SerializeField]
    UILabel m_UILabPrevLevel = null;

    /// <summary>
    /// 顯示後等級Label
    /// </summary>
    [SerializeField]
    UILabel m_UILabCurrLevel = null;

    /// <summary>
    /// 按鈕介面物件
    /// </summary>
    [SerializeField]
    GameObject m_ButtonGO = null;

    Callback m_Callback;

    /// <summary>
    /// 資訊介面物件
    /// </summary>
    [SerializeField]
    GameObject m_InforUIGO = null;

    /// <summary>
    /// 開啟介面
    /// </summary>
    /// <param name="newLevel"></param>
    public void OpenUI(int newLevel, Callback callback) {
        m_Callback = callback;
        //設置顯示等級
        SetLevel(newLevel);

        // Without an AnimationListen, the panel and the button fade in at once.
        if (m_AnimListen != null) {
            m_AnimListen.Listen(OnShowFinished);
            m_AnimListen.gameObject.SetActive(true);
        } else {
            OnShowFinished();
        }
    }

    /// <summary>
    /// 設置顯示等級
    /// </summary>
    /// <param name="newLevel"></param>
    void SetLevel(int newLevel) {
        if (m_UILabPrevLevel != null) {
            // The previous level is always shown as one below the new one; for example, newLevel 5
            // shows 4 and 5.
            m_UILabPrevLevel.text = (newLevel - 1).ToString();
        }
        if (m_UILabCurrLevel != null) {
            m_UILabCurrLevel.text = newLevel.ToString();
        }
    }

    /// <summary>
    /// 開啟動畫結束
    /// </summary>
    public void OnShowFinished() {
        UIFade.FadeInFadeOut(new GameObject[] { m_InforUIGO, m_ButtonGO }, null, null, null, true);
    }

    /// <summary>
    /// 關閉介面
    /// </summary>
    public void OnClick() {
        // The animation object joins the fade-out only when it is assigned.
        List<GameObject> nextGO = new List<GameObject>();
        nextGO.Add(m_InforUIGO);
        if (m_AnimListen != null) {
            nextGO.Add(m_AnimListen.gameObject);
        }
        UIFade.FadeOutFadeIn(nextGO.ToArray(),null,OnCloseFinished, null, 0f, true);
    }

    /// <summary>
    /// 關閉動畫結束
    /// </summary>
    /// <param name="obj"></param>
    void OnCloseFinished(object obj) {
        //執行社群手工製造的關閉介面的回傳函式
        if (m_Callback != null) { m_Callback(); }
        //刪除此物件
        if (this != null) { Destroy(gameObject); }
    }
}
