/*
 * Opens the first-store tip popup with a UIFade fade on m_MainGO. Closing hands OnUIFadeOut to
 * UIFade.FadeOutFadeIn, and that handler destroys the popup's whole object.
 */
using UnityEngine;

/// <summary>
/// UI_FirstStoreUImanager
/// </summary>
public class UI_FirstStoreUImanager : MonoBehaviour
{
	/// <summary>
	/// 介面物件
	/// </summary>
	[SerializeField]
	private GameObject m_MainGO;

    #region Open UI

	public void OpenUI()
	{
		UIFade.FadeInFadeOut(m_MainGO, null, null, null, true);
	}

    #endregion

    #region Close UI

    /// <summary>
    /// 關閉首儲提示介面
    /// </summary>
    private void CloseUI()
    {
        UIFade.FadeOutFadeIn(m_MainGO, null, OnUIFadeOut, null, 0.0f, true);
    }

    /// <summary>
    /// 移除
    /// </summary>
    private void OnUIFadeOut(object obj)
    {
        // The handler can run after the object is already destroyed. Unity's null check then skips
        // Destroy.
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    #endregion

    #region Button Functions

    /// <summary>
    /// 點擊關閉介面
    /// </summary>
    public void OnClickClose()
    {
        CloseUI();
    }

    #endregion
}
