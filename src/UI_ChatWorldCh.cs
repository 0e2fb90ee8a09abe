using UnityEngine;

public class UI_ChatWorldCh : MonoBehaviour {

	public bool channelOn;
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
	/// Switches the chat room to the world channel; channelOn is not read here.
	/// </summary>
	void OnClick()
	{
		UI_ChatRoom cRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        cRoom.ChangeChannel(UI_ChatRoom.EnumUIChannelIcon.World, false);
	}
}
