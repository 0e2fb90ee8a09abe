/*
 * Stores a GUID and award type, and on click asks the application to show their explanation,
 * ignoring the unset GUID 0.
 */
using UnityEngine;

public class ItemExplainButton : MonoBehaviour
{
    int m_GUID;
    ENUM_DrawingBoxDataAwardType m_Type;
    public void SetData(int GUID, ENUM_DrawingBoxDataAwardType type)
    {
        m_GUID = GUID;
        m_Type = type;
    }

    void OnClick()
    {
        if (m_GUID == 0)
        {
            return;
        }
        SWDApplication.instance.ShowItemExplain(m_GUID, m_Type);
    }
}
