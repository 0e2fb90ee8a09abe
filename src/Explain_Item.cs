/*
 * Writes the note of the item template for a GUID into one label and activates the panel, or stays
 * inactive when no template exists.
 */
using UnityEngine;

public class Explain_Item : IExplain
{
    [SerializeField]
    UILabel m_UILabContent;

    public override void OpenUI(int GUID)
    {
        S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
        if (item == null)
        {
            return;
        }

        //設置訊息內容
        SetContent(item.Note);

        //啟用自身
        gameObject.SetActive(true);
    }

    void SetContent(string text)
    {
        if (m_UILabContent != null)
        {
            m_UILabContent.text = text;
        }
    }
}
