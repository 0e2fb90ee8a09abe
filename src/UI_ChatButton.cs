/*
 * Drives the button that opens the chat room. It hides the chat buttons when a function switch
 * value is 0, and it loads saved message data once through a shared flag. It opens the chat only
 * at a configured role level, and it pulses a scale tween while any personal message is unread,
 * checked from Update on a timer.
 */
using UnityEngine;

public class UI_ChatButton : MonoBehaviour {

    public GameObject ChatButtons;
    public GameObject ChatRoomObject;
    public GameObject[] DisableObject;

    public TweenScale ChatButtonTween;

    private float m_fDeltaTime;
    private float m_fCheckTime = 3f;

	// Use this for initialization
	void Start () {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_8) == 0)
        {
            ChatButtons.SetActive(false);
        }
        if (SWDApplication.instance != null)
        {
            MessageBoardSystem messageBoardSystem = SWDApplication.instance.messageBoardSystem;
            // The flag lives on the shared message board system, so the two loads happen once even
            // when this button is created again.
            if (!messageBoardSystem.msgReviveFirstLoadFlag)
            {
                messageBoardSystem.LoadSendRemain();
                messageBoardSystem.LoadSendCompany();
                messageBoardSystem.msgReviveFirstLoadFlag = true;
            }
        }
	}

    void Awake()
    {
        // Awake runs before Start and Update, so the tween starts switched off and only unread
        // messages turn it on.
        ChatButtonTween.enabled = false;
    }

	// Update is called once per frame
	void Update () {
        CheckUnreadMsg();
	}

    void OnEnable()
    {
        CheckUnread();
    }

    void OnClick()
    {
        int openLevel = SentenceManager.GetDefineValueInt(SentenceManager.ENUM_DefineValueType.ENUM_DefineValue_1801);
        if (SWDApplication.instance.roleSystem.GetRole_Level() < openLevel)
        {
            // Shows the configured sentence with the required level filled in, then stops before
            // opening the chat.
            SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_24103), openLevel));
            return;
        }

        ChatRoomObject.GetComponent<UI_ChatRoom>().OpenChatRoom();

        // Hides the listed objects and the avatar while chat is open; UI_ChatClose shows them
        // again.
        for (int i = 0; i < DisableObject.Length; i++)
        {
            DisableObject[i].SetActive(false);
        }

        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
    }

    #region Private
    public void CheckUnread()
    {
        // Filling the timer to the threshold makes the next Update run the unread check at once.
        // OnEnable uses this so the tween is current as soon as the button appears.
        m_fDeltaTime = m_fCheckTime;
    }

    private void CheckUnreadMsg()
    {
        // The timer is never lowered here, so once it reaches m_fCheckTime the check repeats on
        // every frame.
        m_fDeltaTime += Time.deltaTime;
        if (m_fDeltaTime >= m_fCheckTime && SWDApplication.instance != null)
        {
            MessageBoardSystem mbSys = SWDApplication.instance.messageBoardSystem;
            if (mbSys != null)
            {
                int unreadPersonCount = mbSys.GetPersonMessagesUnreadCount();
                if (unreadPersonCount > 0)
                {
                    if (!ChatButtonTween.enabled)
                    {
                        ChatButtonTween.enabled = true;
                    }
                }
                else
                {
                    if (ChatButtonTween.enabled)
                    {
                        ChatButtonTween.enabled = false;
                        // Resetting after disabling makes the next pulse start from the tween's
                        // beginning.
                        ChatButtonTween.ResetToBeginning();
                    }
                }
            }
        }
    }
    #endregion
}
