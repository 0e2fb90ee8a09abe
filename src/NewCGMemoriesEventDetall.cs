/*
 * Builds the condition list for one event. Initial stores the condition data, sets the title, lays
 * out one row per condition, and then reports back through the callback with the enable flag. Row
 * 0 reuses the serialized template object. Later rows are clones of it, stacked downward by text
 * height plus a fixed gap. Clicking an unfinished row's button sends that condition's check flag
 * and name to the manager's condition page. ResetData hides the template and destroys the clones.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewCGMemoriesEventDetall : MonoBehaviour
{
    [SerializeField]
    private NewCGMemoriesManage m_UIManage;
    [SerializeField]
    private UILabel m_TitleLabel;
    [SerializeField]
    private GameObject m_EventSource;
    [SerializeField]
    private float m_Interval_Y = 42.0f;
    [SerializeField]
    private Vector3 m_StartPos = new Vector3(-111.0f, 34.0f, 0.0f);

    private CGMemoriesSystem.EventConditionData m_ConditionData;
    private List<NewCGMemoriesEventDetallItem> m_EventStringList = new List<NewCGMemoriesEventDetallItem>();
    /// <summary>
    /// Kept across calls: passing a null callback to Initial leaves the one from an earlier call in
    /// place.
    /// </summary>
    private Callback<bool> m_InitialFinish;
    private bool m_IsEnable = false;
    private bool m_IsFinish = false;

    public void Initial(CGMemoriesSystem.EventConditionData iConditionData, Callback<bool> iCallback, bool iIsEnable, bool iIsFinish)
    {
        // Without a template or data no rows are built, and the caller is told false, which the
        // manager treats as closing the page.
        if(m_EventSource == null || iConditionData == null)
        {
            if(iCallback != null)
            {
                iCallback(false);
            }
            return;
        }

        m_IsFinish = iIsFinish;

        // The template stays hidden until its row's Initial activates it, so an empty condition
        // list shows no rows.
        m_EventSource.gameObject.SetActive(false);

        m_ConditionData = iConditionData;

        m_IsEnable = iIsEnable;

        if(iIsFinish)
        {
            m_TitleLabel.text = SWDApplication.instance.cgmemoriesSystem.GetTitleString();
        }
        else
        {
            m_TitleLabel.text = SentenceManager.GetSystemSentence(33012);
        }

        CreateItem();

        if(iCallback != null)
        {
            m_InitialFinish = iCallback;
        }

        OnInitialFinish();
    }

    private void CreateItem()
    {
        ItemListClear();

        if(m_ConditionData.m_ConditionList == null)
        {
            return;
        }

        bool IsFirstItem = true;
        float Height = 0;
        Vector3 pos = Vector3.zero;

        for(int i = 0 ; i < m_ConditionData.m_ConditionList.Count ; i++)
        {
            NewCGMemoriesEventDetallItem item = null;

            if(i == 0)
            {
                m_EventSource.transform.localPosition = m_StartPos;
                item = m_EventSource.GetComponent<NewCGMemoriesEventDetallItem>();
            }
            else
            {
                GameObject tmp = Instantiate(m_EventSource) as GameObject;
                tmp.transform.parent = m_EventSource.transform.parent;
                tmp.transform.localScale = Vector3.one;
                item = tmp.GetComponent<NewCGMemoriesEventDetallItem>();
            }

            if(item != null)
            {
                item.Initial(m_ConditionData.m_ConditionList[i], i, OnClickUnfinishBtn, m_IsFinish);

                if(i != 0)
                {
                    // Row i sits below the start by the summed heights of rows 0..i-1 plus i gaps.
                    // With gap 42 and rows 60 and 80 high, row 1 is at -102 and row 2 is at -224.
                    item.SetPosition(m_EventSource.transform.localPosition + new Vector3(0.0f, -(Height + m_Interval_Y * (float)i), 0.0f));
                }

                Height = Height + item.TextHeight();

                m_EventStringList.Add(item);
            }
        }
    }

    private void OnClickUnfinishBtn(int iIndex)
    {
        m_UIManage.OpenconditionPage(m_ConditionData.m_ConditionList[iIndex].m_EventFlag_Check, m_ConditionData.m_ConditionList[iIndex].m_Name, false);
    }

    private void OnInitialFinish()
    {
        if(m_InitialFinish != null)
        {
            m_InitialFinish(m_IsEnable);
        }
    }

    public void ResetData()
    {
        ItemListClear();
    }

    private void ItemListClear()
    {
        if(m_EventStringList != null)
        {
            for(int i = 0 ; i < m_EventStringList.Count ; i++)
            {
                // Index 0 is the template and is only hidden, since the next CreateItem reuses it;
                // the rest are clones.
                if(i == 0)
                {
                    m_EventStringList[i].gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_EventStringList[i].gameObject.gameObject);
                }
            }

            m_EventStringList.Clear();
        }
    }
}
