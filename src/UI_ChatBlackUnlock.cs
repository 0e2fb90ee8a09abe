using UnityEngine;

public class UI_ChatBlackUnlock : MonoBehaviour {

    private UI_ChatBlackListItem m_uiChatBlackItem;

	// Use this for initialization
	void Start () {
        m_uiChatBlackItem = transform.parent.GetComponent<UI_ChatBlackListItem>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The click goes to the parent's UI_ChatBlackListItem, found in Start. Without it, nothing
    /// happens.
    /// </summary>
    void OnClick() {
        if (m_uiChatBlackItem != null) {
            m_uiChatBlackItem.UnlockBlack();
        }
    }
}
