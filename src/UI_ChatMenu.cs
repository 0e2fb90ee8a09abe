/*
 * Holds the target of the chat action menu and forwards the chosen action to the chat room.
 * Whisper opens a whisper channel with the target. Blacklist adds the target and opens the
 * blacklist channel. Both then close the menu. The target's name lives in the label text itself,
 * while id and portrait are plain properties.
 */
using UnityEngine;

public class UI_ChatMenu : MonoBehaviour {

    public UILabel TargetLabel;

    public GameObject WhisperButton;

    public GameObject BlackListButton;

    public UI_ChatRoom ChatRoom;

    private UI_ChatRoom m_chatRoom;

    /// <summary>
    /// Set from outside before an action is chosen; the button handlers pass these values straight
    /// to the chat room.
    /// </summary>
    public int targetId { get; set; }

    public string targetName {
        get {
            return TargetLabel.text;
        }
        set {
            TargetLabel.text = value;
        }
    }

    public int targetPortrait { get; set; }

    public void Close() {
        ChatRoom.CloseMenu();
    }

    public void SetWhisperTarget() {
        ChatRoom.OpenWhisperChannel(targetId, targetName, targetPortrait);
        ChatRoom.CloseMenu();
    }

    public void SetBlackTarget() {
        ChatRoom.AddBlack(targetId, targetName, targetPortrait);
        ChatRoom.OpenBlackListChannel();
        ChatRoom.CloseMenu();
    }

	// Use this for initialization
	void Start () {
        UILabel label = WhisperButton.GetComponent<UI_ChatMenuWhisper>().Label;
        string str = SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_24008);
        // If the sentence lookup returns null, the label keeps its scene text.
        if (str != null)
        {
            Debug.Log("UI_ChatMenu Whisper ==> "+str);
            label.text = str;
        }

        label = BlackListButton.GetComponent<UI_ChatMenuBlackList>().Label;
        str = SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_24004);
        if (str != null)
        {
            Debug.Log("UI_ChatMenu BlackList ==> " + str);
            label.text = str;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
