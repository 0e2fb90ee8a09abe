using UnityEngine;

public class UI_ChatMenuBlackList : MonoBehaviour {

    public UI_ChatMenu ChatMenu;
    public UILabel Label;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Forwards to ChatMenu, which blocks the target and opens the black list channel.
    /// </summary>
    void OnClick()
    {
        ChatMenu.SetBlackTarget();
    }
}
