using UnityEngine;

public class UI_ChatBlackList : MonoBehaviour {

    public GameObject ChatRoom;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// ChatRoom must carry a UI_ChatRoom. This switches it to the black list channel.
	/// </summary>
	void OnClick() {
	    UI_ChatRoom chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        chatRoom.ChangeChannel(UI_ChatRoom.EnumUIChannelIcon.BlackList, false);
	}
}
