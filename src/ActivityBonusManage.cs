/*
 * Shows the list of limited-time bonuses. OpenUI hides the main buttons, builds one
 * ActivityBonusItem per template from the bonus system and fades the panel in. CloseUI fades it
 * out, restores the buttons and destroys this object. Items are stacked vertically by summing each
 * earlier item's background height plus a fixed gap per index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityBonusManage : MonoBehaviour
{
    [SerializeField]
    GameObject m_BonusItem;
    [SerializeField]
    GameObject m_UIObj;
    [SerializeField]
    int m_Interval;
    int m_Height;
    List<ActivityBonusItem> m_BonusItems = new List<ActivityBonusItem>();

    public event Callback m_FadeInFinish;

    /// <summary>
    /// 打開UI
    /// </summary>
    /// <param name="iFadeInFinish"></param>
    public void OpenUI(Callback iFadeInFinish)
    {
        if (iFadeInFinish != null)
        {
            // A null argument leaves any earlier callback in place.
            m_FadeInFinish = iFadeInFinish;
        }

        if (UI_MainButtonControl.instance != null)
        {
            UI_MainButtonControl.instance.Switch_1(false);
        }


        CreateItemList();
        UIFade.FadeOutFadeIn(null, m_UIObj, FadeInFinish);
    }

    private void FadeInFinish(System.Object iObj)
    {
        if (m_FadeInFinish != null)
        {
            m_FadeInFinish();
            // The callback is cleared after it fires, so a later fade-in does not run it again.
            m_FadeInFinish = null;
        }
    }

    public void CloseUI()
    {
        UIFade.FadeOutFadeIn(m_UIObj, null, FadeOutFinish);
    }

    private void FadeOutFinish(System.Object iObj)
    {
        if (UI_MainButtonControl.instance != null)
        {
            UI_MainButtonControl.instance.Switch_1(true);
        }
        // The whole panel is destroyed, so this manager is not reused after closing.
        GameObject.Destroy(this.gameObject);
    }

    private void CreateItemList()
    {
        List<S_ActivityBonusLimited_Tmp> iTmpList = SWDApplication.instance.bonusLimitedSystem.GetTmpList();
        // Clear runs before the empty check, so an empty template list still hides previously
        // built items.
        Clear();
        m_Height = 0;
        if (iTmpList == null || iTmpList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < iTmpList.Count; i++)
        {
            CreateItem(iTmpList[i], i);
        }
    }

    private void CreateItem(S_ActivityBonusLimited_Tmp iTmp, int iIndex)
    {
        ActivityBonusItem Item = null;
        // The first entry reuses the serialized template item itself. Later entries are clones
        // placed under the same parent, starting at its position.
        if (iIndex == 0)
        {
            Item = m_BonusItem.GetComponent<ActivityBonusItem>();
        }
        else
        {
            GameObject Obj = GameObject.Instantiate(m_BonusItem) as GameObject;
            if (Obj != null)
            {
                Obj.transform.parent = m_BonusItem.transform.parent;
                Obj.transform.localPosition = m_BonusItem.transform.localPosition;
                Obj.transform.localScale = Vector3.one;
                Item = Obj.GetComponent<ActivityBonusItem>();
            }
        }
        if (Item != null)
        {
            Item.Initial(iTmp);
            if (iIndex != 0)
            {
                // Entry i sits below the template by the summed heights of the earlier items plus
                // i gaps. With heights 212 and 180 and a gap of 10, the third item is offset by
                // 392 + 20 = 412.
                Item.SetPosition(m_BonusItem.transform.localPosition + new Vector3(0, -(m_Height + m_Interval * iIndex), 0));   
            }
            m_Height += Item.GetInterval();
            m_BonusItems.Add(Item);
        }
    }
    private void Clear()
    {
        for (int i = 0; i < m_BonusItems.Count; i++)
        {
            // Index 0 is the template item reused by CreateItem, so it is hidden rather than
            // destroyed.
            if (i.Equals(0))
            {
                m_BonusItems[i].gameObject.SetActive(false);
            }
            else
            {
                GameObject.Destroy(m_BonusItems[i].gameObject);
            }
        }
        m_BonusItems.Clear();
    }
}
