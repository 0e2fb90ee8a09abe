/*
 * Holds one friend's role ID and, when clicked, sends a friend visit request for that ID.
 */
using UnityEngine;

public class RoomVisitFriendButton : MonoBehaviour {

    public int friendID
    {
        get;
        private set;
    }

    /// <summary>
    /// 設定Friend ID
    /// </summary>
    public void SetFriendID(int friendID)
    {
        this.friendID = friendID;
    }

    void OnClick()
    {
        JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Friend, friendID, 0);
    }


    /// <summary>
    /// Turns the click collider on or off, which decides whether clicks reach OnClick.
    /// </summary>
    public void ButtonSwitch(bool sw)
    {
        collider.enabled = sw;
    }
    
}
