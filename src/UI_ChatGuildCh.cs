/*
 * Switches the chat room to the StarAgency channel only when the role's StarAgency value is above
 * zero. Otherwise it shows a configured message and stays on the current channel.
 */
using UnityEngine;

public class UI_ChatGuildCh : MonoBehaviour {

    public GameObject ChatRoom;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (SWDApplication.instance.roleSystem.GetStarAgency() <= 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_1287));
            return;
        }
        UI_ChatRoom chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        chatRoom.ChangeChannel(UI_ChatRoom.EnumUIChannelIcon.StarAgency, false);
    }
}
