/*
 * Every frame, shows target only while quest questID is in the player's quest data in state
 * questState and noticeContent reports a failed condition; otherwise target is hidden.
 */
using UnityEngine;

public class Notice_ConditionGuide : MonoBehaviour 
{
    [SerializeField]
    private int questID;
    [SerializeField]
    private ENUM_QuestState questState;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private Notice_NoticeContent noticeContent;

    void OnEnable()
    {
        
    }

    void Update()
    {
        //if question can process
        if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            S_QuestData tmpData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID];

            // In any other state of a known quest, target is hidden.
            if( tmpData.emState == questState)
            {
                // Because Update runs each frame, target follows changes in the quest state and in
                // the condition result without any other call.
                target.SetActive(noticeContent.isConditionFail());
            }
            else
            {
                target.SetActive(false);
            }
        }
        else
        {
            target.SetActive(false);
        }
    }
}
