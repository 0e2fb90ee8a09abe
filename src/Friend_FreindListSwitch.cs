/*
 * Acts as one tab in a group of friend-list tabs. A click shows its own checked sprite, unchecks
 * every button in otherFriendButtons, activates targetPanel and deactivates each panel in
 * disablePanels. CheckNewMessage reports whether the tab's list has pending applications.
 */
using UnityEngine;

public class Friend_FreindListSwitch : MonoBehaviour
{
	[SerializeField]
	Friend_SetupFriendList.ListType m_ListType = Friend_SetupFriendList.ListType.None;
	public Friend_SetupFriendList.ListType listType
	{
		get{ return m_ListType; }
	}

	public Friend_FreindListSwitch[] otherFriendButtons;

	public GameObject targetPanel;
	public GameObject[] disablePanels;
	//---------------------------------------------------------------------------
	public UISprite[] checkSprites;
	//---------------------------------------------------------------------------
	void Start ()
	{
		
	}

	public void OnClick()
	{
		
		SwitchCheckSprite(true);
		EnableTargetAndDisableOthers();

	}

	/// <summary>
	/// checkSprites needs two entries: index 0 shows when checked and index 1 when not. Only a true
	/// call unchecks the other buttons, so the calls never recurse.
	/// </summary>
	public void SwitchCheckSprite(bool isChecked)
	{
		checkSprites[0].enabled = isChecked;
		checkSprites[1].enabled = !isChecked;

		if (isChecked)
		{
			UncheckOtherButtons();
		}
	}

	void UncheckOtherButtons()
	{
		for (int i = 0; i < otherFriendButtons.Length; i++)
		{
			otherFriendButtons[i].SwitchCheckSprite(false);
		}
	}

	void EnableTargetAndDisableOthers()
	{
		targetPanel.SetActive(true);
		for (int i = 0; i < disablePanels.Length; i++)
		{
			disablePanels[i].SetActive(false);
		}
	}

    //當有資料的時候亮燈
    //受邀請愛人清單中，檢查是否有新訊息，如果有，則亮燈
    public bool CheckNewMessage()
    {
        if (targetPanel == null)
        {
            SWDApplication.UniWarningDebug("Warning:未設置目標!");
            return false;
        }
        //------------------------------------------------------------
        bool active = targetPanel.activeSelf;
        // Activating the panel, even briefly, runs the list's Awake and OnEnable, which register
        // its static instance and may rebuild its rows.
        targetPanel.SetActive(true);//如果設Active false會取不到物件，算了放true好了
        //-------------------
        Friend_SetupFriendList friendList = targetPanel.GetComponent<Friend_SetupFriendList>();
        targetPanel.SetActive(active);
        //-------------------
        if (friendList == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到腳本實例! : Friend_SetupFriendList");
            return false;
        }
        //-------------------
        return friendList.CheckNewMessage();
    }
	
}
