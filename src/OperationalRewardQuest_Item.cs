/*
 * Fills one day row. A finished row shows the type icon and the plain quest text. An unfinished
 * row asked to show the count appends today's daily quest count against Cost, e.g. "Nevin (3/5)".
 */
using UnityEngine;

public class OperationalRewardQuest_Item : MonoBehaviour 
{
    [SerializeField]private UILabel m_QuestContent;
    [SerializeField]private GameObject m_QuestTypeIcon;
    [SerializeField]private UILabel m_DayLabel;

    public void Initial(S_OperationalReward_Tmp iTmp, int iDayIndex, bool iIsFinish, bool iIsShwoQuestNum)
    {
        if(iIsFinish)
        {
            m_QuestTypeIcon.SetActive(true);
            m_QuestContent.text = iTmp.Nevin;
        }
        else
        {
            m_QuestTypeIcon.SetActive(false);
            // The count flag has no effect on a finished row.
            if(iIsShwoQuestNum)
            {
                m_QuestContent.text = iTmp.Nevin + " (" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iQuestDailyCount.ToString()  + "/" + iTmp.Cost.ToString() +  ")";
            }
            else
            {
                m_QuestContent.text = iTmp.Nevin;
            }
            
        }

       
        // The day label formats the 1-based day index through a system sentence.
        m_DayLabel.text = string.Format(SentenceManager.GetSystemSentence(32022),iDayIndex);
    }
}
