/*
 * One event entry in a memories list. Initial checks whether the role has the event's flag set and
 * shows either the event name on a white background or a placeholder sentence on black.
 * ReviewEvent reports the event's GUID, the shown label text and that state to the delegate set by
 * SetDeleget.
 */
using UnityEngine;

public class NewCGMemoriesEventItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ReviewEventBtn;
    [SerializeField]
    private UISprite[] m_SpriteBG;
    [SerializeField]
    private UILabel m_NameLabel;

    public delegate void OnReviewEvent(int iIndex, string iTitle, bool iIsFinish);

    private S_Event_Tmp m_EventTmp;
    private OnReviewEvent m_OnReviewEvent;
    private int m_Index;
    private bool m_IsFinish = false;

    public void Initial(S_Event_Tmp iEventTmp, int iIndex)
    {
        m_Index = iIndex;

        m_EventTmp = iEventTmp;

        if(m_EventTmp == null)
        {
            return;
        }

        int EventFlag = 0;
        // A negative EventFlag_Set means the event uses its own GUID as its flag.
        if(iEventTmp.EventFlag_Set < 0)
        {
            EventFlag = iEventTmp.GUID;
        }
        else
        {
            EventFlag = iEventTmp.EventFlag_Set;
        }

        if(!SWDApplication.instance.roleSystem.GetRole_EventFlag(EventFlag))
        {
            m_NameLabel.text = SentenceManager.GetSystemSentence(33012);
            m_IsFinish = false;
            SetBGColor(Color.black);
        }
        else
        {
            m_NameLabel.text = m_EventTmp.Name;
            m_IsFinish = true;
            SetBGColor(Color.white);
        }

        gameObject.SetActive(true);
    }

    public void SetDeleget(OnReviewEvent iReviewEvent)
    {
        m_OnReviewEvent = iReviewEvent;
    }

    private void SetBGColor(Color iColor)
    {
        if(m_SpriteBG == null)
        {
            return;
        }

        for(int i = 0 ; i < m_SpriteBG.Length ; i++)
        {
            m_SpriteBG[i].color = iColor;
        }
    }

    public void ReviewEvent()
    {
        if(m_OnReviewEvent != null)
        {
            // The title passed is the label text, so for an unset flag it is the placeholder
            // sentence, not the event name.
            m_OnReviewEvent(m_EventTmp.GUID, m_NameLabel.text, m_IsFinish);
        }
    }
}
