/*
 * On Start, switches to the friend-apply tab when that tab reports new messages. The switch for a
 * list type is found by scanning the serialized array.
 */
using UnityEngine;

/// <summary>
/// 好友系統的分頁管理器
/// </summary>
public class FriendManager : MonoBehaviour
{

    [SerializeField]
    private Friend_FreindListSwitch[] m_FriendListSwitchs;

    private void Start()
    {
        //Switch到好友申請頁面，若有好友申請的通知
        Friend_FreindListSwitch iFriendApplyPage = GetListSwitch(Friend_SetupFriendList.ListType.FriendApply);
        // Stays on the default tab when no friend-apply switch exists or it has nothing new.
        if (iFriendApplyPage != null && iFriendApplyPage.CheckNewMessage())
        {
            iFriendApplyPage.OnClick();
        }
    }

    private Friend_FreindListSwitch GetListSwitch(Friend_SetupFriendList.ListType type)
    {
        if (m_FriendListSwitchs == null)
        {
            return null;
        }
        for (int i = 0; i < m_FriendListSwitchs.Length; i++)
        {
            // The first switch with a matching list type is returned.
            if (m_FriendListSwitchs[i].listType == type)
            {
                return m_FriendListSwitchs[i];
            }
        }
        return null;
    }
}
