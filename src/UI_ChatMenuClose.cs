using UnityEngine;

public class UI_ChatMenuClose : MonoBehaviour {

    public UI_ChatMenu ChatMenu;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Forwards to ChatMenu.Close, which asks the chat room to close the menu.
    /// </summary>
    void OnClick()
    {
        ChatMenu.Close();
    }
}
