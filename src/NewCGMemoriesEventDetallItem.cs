/*
 * One row of an event's condition list. It shows the condition name colored by completion. For a
 * pending condition tied to an event flag, it also shows a button whose click sends the row's
 * index back to the list. TextHeight estimates the row's height for layout.
 */
using UnityEngine;

public class NewCGMemoriesEventDetallItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ConditionLabel;
    [SerializeField]
    private GameObject m_UnfinishedBtn;
    [SerializeField]
    private Color[] m_ConditionTextColor;

    private int m_Index;
    private Callback<int> m_OnClickCallback;
    private CGMemoriesSystem.EventCondition m_EventCondition;
    private string m_Title;
    private bool m_IsFinish = false;

    public void Initial(CGMemoriesSystem.EventCondition iEventCondition, int iIndex, Callback<int> iOnClickCallback, bool iIsFinish)
    {
        m_Index = iIndex;

        if(iEventCondition == null)
        {
            return;
        }

        m_IsFinish = iIsFinish;

        m_EventCondition = iEventCondition;

        m_ConditionLabel.text = m_EventCondition.m_Name;

        // Color 0 marks pending and 1 complete, so m_ConditionTextColor needs at least two
        // entries. A finished page forces complete. Otherwise a positive check flag is looked up
        // on the role, and with no flag the condition's own m_IsFinish decides.
        int TextColorIndex = 0;
        TextColorIndex = (iEventCondition.m_IsFinish ? 1 : 0);

        if(!iIsFinish)
        {
            if(m_EventCondition.m_EventFlag_Check > 0)
            {
                if(SWDApplication.instance.roleSystem.GetRole_EventFlag(m_EventCondition.m_EventFlag_Check))
                {
                    TextColorIndex = 1;
                    m_UnfinishedBtn.SetActive(false);
                }
                else
                {
                    m_UnfinishedBtn.SetActive(true);
                    TextColorIndex = 0;
                }
            }
            else
            {
                m_UnfinishedBtn.SetActive(false);
            }
        }
        else
        {
            TextColorIndex = 1;
            m_UnfinishedBtn.SetActive(false);
        }

        m_ConditionLabel.color = m_ConditionTextColor[TextColorIndex];

        if(iOnClickCallback != null)
        {
            m_OnClickCallback = iOnClickCallback;
        }

        gameObject.SetActive(true);
    }

    public int TextHeight()
    {
        // Estimates wrapped lines as characters times font size over label width, rounded up. For
        // example, 30 characters at size 20 in a 200-wide label give 3 lines, 60 high; 31
        // characters give 4 lines, 80 high.
        float textHeight = (float)(m_ConditionLabel.fontSize * m_ConditionLabel.text.Length) / (float)m_ConditionLabel.width;
        int fHeight = Mathf.CeilToInt(textHeight);
        int tempHeight = m_ConditionLabel.fontSize * fHeight;
        return tempHeight;
    }

    public void SetPosition(Vector3 iPos)
    {
        transform.localPosition = iPos;
    }

    public void OnUnFinishBtnclick()
    {
        if(m_OnClickCallback != null)
        {
            m_OnClickCallback(m_Index);
        }
    }
}
