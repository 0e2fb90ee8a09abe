/*
 * Binds the widgets of one whisper entry: the name label text, an unread amount printed through a
 * localized format sentence, and a delete label. Setting the amount shows the amount badge only
 * when the amount is positive. A click is forwarded to the UI_ChatContentItem on the parent
 * object, if that object has one.
 */
using UnityEngine;

public class UI_ChatWhisperItem : MonoBehaviour {

    public UISprite WhisperHeadSprite;
    public GameObject WhisperNameLabel;
	public GameObject WhisperAmount;
	public UILabel WhisperAmountLabel;
    public UILabel WhisperDeleteLabel;


    private int m_iWhisperAmount = 0;

    public string whisperName
    {
        get
        {
            return WhisperNameLabel.GetComponent<UILabel>().text;
        }
        set
        {
            WhisperNameLabel.GetComponent<UILabel>().text = value;
        }
    }

    public int whisperAmount
    {
        get
        {
            return m_iWhisperAmount;
        }
        set
        {
            // Sentence 24015 is looked up on every set. When it is missing, "{0}" prints the bare
            // number, so 3 becomes "3".
            string sWhisperAmount = SentenceManager.GetSystemSentence(24015);
            if (sWhisperAmount == null)
            {
                sWhisperAmount = "{0}";
            }

            m_iWhisperAmount = value;
            WhisperAmountLabel.text = string.Format(sWhisperAmount, m_iWhisperAmount);
            CheckAmountView(m_iWhisperAmount);
        }
    }

    public string whisperDeleteLabel
    {
        get
        {
            return WhisperDeleteLabel.text;
        }
        set
        {
            WhisperDeleteLabel.text = value;
        }
    }

    /// <summary>
    /// Zero and negative amounts hide the badge. SetActive is called only when the visible state
    /// actually changes.
    /// </summary>
    private void CheckAmountView(int amount)
    {
        if( 0 >= amount )
        {
            if (WhisperAmount.activeSelf)
            {
                WhisperAmount.SetActive(false);
            }
        }
        else
        {
            if (!WhisperAmount.activeSelf)
            {
                WhisperAmount.SetActive(true);
            }
        }
    }

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnClick()
	{
		// The item needs a parent transform. Only the immediate parent is searched for
		// UI_ChatContentItem.
		UI_ChatContentItem parentItem = this.transform.parent.gameObject.GetComponent<UI_ChatContentItem>();
		if(null != parentItem)
		{
			parentItem.OnWhisperInfoClick();
		}
	}
}
