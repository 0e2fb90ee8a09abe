/*
 * Sends the typed GM command through JsonSlot_ClientLogin.GMCommand, then clears the box.
 * AddSystemMsgtoList appends to textList, and Update rewrites the label every frame with those
 * messages joined one per line.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GM工具的輸入框: 送出GM指令, 並列出伺服器回傳與系統的訊息 (textList)
/// </summary>
public class UI_GMInput : MonoBehaviour
{
    [SerializeField]
    UIInput m_Input;

    [SerializeField]
    UILabel m_MsgLabel;

    public List<string> textList = new List<string>();

    /// <summary>
    /// 送出輸入的GM指令
    /// </summary>
    public void OnSubmit()
    {
        // An empty or unset input sends nothing and keeps the box as it is.
        if (m_Input == null || string.IsNullOrEmpty(m_Input.value))
            return;

        JsonSlot_ClientLogin.GMCommand(m_Input.value);
        m_Input.value = string.Empty;
    }

    public void AddSystemMsgtoList(string msg)
    {
        textList.Add(msg);
    }

    void Update()
    {
        // The label is rebuilt from the whole list each frame, so messages added elsewhere appear
        // on the next frame.
        if (m_MsgLabel != null)
            m_MsgLabel.text = string.Join("\n", textList.ToArray());
    }
}
