/*
 * One entry in the activity announcement list. The entrance button fills it with type, GUID, URL,
 * banner and text, and it reads its notify dot from the entrance's stored flags. Clicks go to the
 * onClick handler, except for type 17, which only opens its URL.
 */
using UnityEngine;

public class Activity_InformationBox : MonoBehaviour
{
	public delegate void OnClickHandler(Activity_InformationBox box);

	[SerializeField]
	private UISprite m_UISprBanner;

	[SerializeField]
	private UILabel m_UILabText;

	[SerializeField]
	private GameObject m_LineGO;

	[SerializeField]
	private UIAnchor uiAnchor;

	[SerializeField]
	private GameObject m_NotifyObj;

	private bool m_IsNotify;

	[SerializeField]
	private GameObject m_URLButton;

	[SerializeField]
	private UILabel m_UILabContent;

	private string m_URL;

	public OnClickHandler onClick;

	public int index { get; private set; }

	public int guid { get; private set; }

	public ENUM_ActivityType activityType { get; private set; }

	public GameObject lineGO
	{
		get
		{
			return m_LineGO;
		}
	}

	public void SetActivityType(int index, int guid, ENUM_ActivityType type, string iURL)
	{
		this.index = index;
		this.guid = guid;
		activityType = type;
		m_URL = iURL;
		// When the key exists but the stored type or GUID differs, GetNotifyData leaves m_IsNotify
		// as it was.
		SWDApplication.instance.activitySystem.entranceButton.GetNotifyData(ref m_IsNotify, activityType, guid);
		if (m_NotifyObj != null)
		{
			m_NotifyObj.SetActive(m_IsNotify);
		}
		// Type 17 never shows the separate URL button. With no URL, the box's own UIButton is
		// disabled as well.
		if (activityType == ENUM_ActivityType.ENUM_ActivityType_17)
		{
			m_URLButton.SetActive(false);
			if (string.IsNullOrEmpty(m_URL))
			{
				UIButton component = GetComponent<UIButton>();
				if (component != null)
				{
					component.enabled = false;
				}
			}
		}
		else if (m_URLButton != null)
		{
			if (string.IsNullOrEmpty(m_URL))
			{
				m_URLButton.SetActive(false);
				return;
			}
			m_URLButton.SetActive(true);
		}
	}

	public void SetBanner(UIAtlas uiAt, string sprName)
	{
		if (!(m_UISprBanner == null) && !(uiAt == null) && !string.IsNullOrEmpty(sprName))
		{
			m_UISprBanner.atlas = uiAt;
			m_UISprBanner.spriteName = sprName;
		}
	}

	public void SetText(string text)
	{
		if (m_UILabText != null)
		{
			m_UILabText.text = text;
			if (string.IsNullOrEmpty(text))
			{
				// An empty text shrinks the label to font size 1.
				m_UILabText.fontSize = 1;
			}
		}
	}

	public void SetContent(string text)
	{
		if (m_UILabContent != null)
		{
			m_UILabContent.text = text;
		}
	}

	public void SetAnchorTarget(GameObject target)
	{
		if (uiAnchor != null)
		{
			uiAnchor.container = target;
			uiAnchor.enabled = true;
		}
	}

	/// <summary>
	/// Reached through NGUI's OnClick message. Type 17 boxes never call onClick.
	/// </summary>
	private void OnClick()
	{
		if (activityType == ENUM_ActivityType.ENUM_ActivityType_17)
		{
			if (!string.IsNullOrEmpty(m_URL))
			{
				OnLinkToWeb();
			}
		}
		else if (onClick != null)
		{
			onClick(this);
		}
	}

	public void EnableBoxNotify(Callback iCallback = null)
	{
		// Cleared first, so a missing key leaves the dot off. iCallback runs only when the key
		// exists.
		m_IsNotify = false;
		if (SWDApplication.instance.activitySystem.entranceButton.GetNotifyData(ref m_IsNotify, activityType, guid) && iCallback != null)
		{
			iCallback();
		}
		if (m_NotifyObj != null)
		{
			m_NotifyObj.SetActive(m_IsNotify);
		}
	}

	public bool IsNotify()
	{
		return m_IsNotify;
	}

	public void OnLinkToWeb()
	{
		if (!string.IsNullOrEmpty(m_URL))
		{
			Application.OpenURL(m_URL);
		}
	}
}
