/*
 * Shows one chat message's head icon, name and body. It swaps the text bar for a play button when
 * the body is a link.
 */
using UnityEngine;

public class UI_ChatMsgContent : MonoBehaviour {

    public GameObject HeadIcon;

    public GameObject NameLabel;

    public GameObject ContentBar;

    public GameObject ContentLabel;
    //播放录音
    public GameObject PlayRecord;

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Hides the name inherited from Unity's Object, so through this type it reads and writes the
    /// name label's text instead.
    /// </summary>
    public string name {
        get {
            UILabel nameLabel = NameLabel.GetComponent<UILabel>();
            return nameLabel.text;
        }
        set {
            UILabel nameLabel = NameLabel.GetComponent<UILabel>();
            nameLabel.text = value;
        }
    }

    public string content {
        get {
            UILabel contentLabel = ContentLabel.GetComponent<UILabel>();
            return contentLabel.text;
        }
        set {
            UILabel contentLabel = ContentLabel.GetComponent<UILabel>();
            contentLabel.text = value;
            if (value.IndexOf("http://") == 0)
            {
                SetRecordContent(true);
            }
            else
            {
                SetRecordContent(false);
            }
        }
    }

    /// <summary>
    /// 聊天界面是否是语音
    /// </summary>
    /// <param name="bIsRecord"></param>
    public void SetRecordContent(bool bIsRecord = true)
    {
        // Afterwards, exactly one of the text bar and the play button is active.
        if (bIsRecord)
        {
            ContentBar.SetActive(false);
            PlayRecord.SetActive(true);
        }
        else
        {
            ContentBar.SetActive(true);
            PlayRecord.SetActive(false);
        }
    }
}
