/*
 * On click, sends the input field's current text to the chat room. ClearContent empties both the
 * input value and the label on the same object.
 */
using UnityEngine;

public class UI_ChatInput : MonoBehaviour {

    public GameObject ChatRoom;
    public GameObject InputLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        UI_ChatRoom chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        UIInput chatInput = InputLabel.GetComponent<UIInput>();
        chatRoom.SendChatMsg(chatInput.value, true);

    }

    public void ClearContent()
    {
        UIInput chatInput = InputLabel.GetComponent<UIInput>();
        UILabel chatLabel = InputLabel.GetComponent<UILabel>();
        chatInput.value = string.Empty;
        chatLabel.text = string.Empty;
    }
}
