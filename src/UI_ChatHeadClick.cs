using UnityEngine;

public class UI_ChatHeadClick : MonoBehaviour {

    public UI_ChatContentItem ChatContentItem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opens the menu for the target that matches this row's current content type.
    /// </summary>
    void OnClick()
    {
        ChatContentItem.OpenMenu();
    }
}
