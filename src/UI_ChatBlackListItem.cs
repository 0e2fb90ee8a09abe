/*
 * Shows one blacklist entry's head sprite, name and release label, and forwards an unlock request
 * to the chat content item on its parent.
 */
using UnityEngine;

public class UI_ChatBlackListItem : MonoBehaviour {

    public UISprite BLHeadSprite;
    public GameObject BLNameLabel;
    public UILabel BLReleaseLabel;

    private UI_ChatContentItem m_uiChatContentItem;

	// Use this for initialization
	void Start () {
        // Resolved in Start, so an UnlockBlack call made before Start, or when the parent has no
        // such component, does nothing.
        m_uiChatContentItem = transform.parent.GetComponent<UI_ChatContentItem>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public string blackListName {
        get {
            return BLNameLabel.GetComponent<UILabel>().text;
        }
        set {
            BLNameLabel.GetComponent<UILabel>().text = value;
        }
    }

    public string blackReleaseLabel {
        get {
            return BLReleaseLabel.text;
        }
        set {
            BLReleaseLabel.text = value;
        }
    }

    public void UnlockBlack() {
        if (m_uiChatContentItem != null) {
            m_uiChatContentItem.UnlockBlack();
        }
    }
}
