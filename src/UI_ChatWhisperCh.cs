using UnityEngine;

public class UI_ChatWhisperCh : MonoBehaviour {

	public GameObject ChatRoom;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Switches the chat room to the whisper channel; ChatRoom must hold a UI_ChatRoom or this
	/// throws.
	/// </summary>
	void OnClick()
	{
        UI_ChatRoom cRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        cRoom.ChangeChannel(UI_ChatRoom.EnumUIChannelIcon.Whisper, false);
	}
}
