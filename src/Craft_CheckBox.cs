/*
 * Confirmation dialog that shows text, reveals the button group matching its mode, and reports a
 * Yes or No click to a stored callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 提示框
/// </summary>
public class Craft_CheckBox : MonoBehaviour {

    /// <summary>
    /// 文字內容
    /// </summary>
    [SerializeField]
    private UILabel m_UILabContent;
    /// <summary>
    /// Mode組
    /// </summary>
    [SerializeField]
    private GameObject[] m_ButtonGroups = null;

    public enum EMode
    {
        Check
        , Select
    }

    private Action<bool> m_Callback;

    /// <summary>
    /// 開啟視窗
    /// </summary>
    public void OpenUI(Craft_CheckBox.EMode mode , string text , Action<bool> callback = null )
    {
        m_Callback = callback;
        SetButton(mode);
        SetContent(text);
    }

    /// <summary>
    /// 切換按鈕狀態
    /// </summary>
    /// <param name="mode"></param>
    private void SetButton(Craft_CheckBox.EMode mode )
    {
        if (m_ButtonGroups == null)
        {
            return;
        }
        // m_ButtonGroups needs at least two entries: index 0 is shown for Check, index 1 for
        // Select.
        m_ButtonGroups[0].SetActive(mode == Craft_CheckBox.EMode.Check);
        m_ButtonGroups[1].SetActive(mode == Craft_CheckBox.EMode.Select);
    }
    /// <summary>
    /// 設置文字
    /// </summary>
    /// <param name="text"></param>
    private void SetContent(string text)
    {
        if (m_UILabContent != null)
        {
            m_UILabContent.text = text;
        }
    }

    /// <summary>
    /// 按下Yes
    /// </summary>
    public void OnClickYes()
    {
        // With no callback, both buttons do nothing; nothing here closes the dialog.
        if (m_Callback != null)
        {
            m_Callback(true);
        }
    }
    /// <summary>
    /// 按下NO
    /// </summary>
    public void OnClickNo()
    {
        if (m_Callback != null)
        {
            m_Callback(false);
        }
    }
}
