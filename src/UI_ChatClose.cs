/*
 * Closes the chat room and undoes what UI_ChatButton.OnClick hid, showing every object in
 * EnableObjects and the avatar again.
 */
using UnityEngine;

public class UI_ChatClose : MonoBehaviour {

    public GameObject ChatRoomObject;
    public GameObject[] EnableObjects; 

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick()
    {
        // The chat room reference is optional; the objects and the avatar are restored either way.
        if (ChatRoomObject != null)
        {
            ChatRoomObject.GetComponent<UI_ChatRoom>().CloseChatRoom();
        }
        for (int i = 0; i < EnableObjects.Length; i++)
        {
            EnableObjects[i].SetActive(true);
        }

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }
}
