/*
 * Runs the back button for many screens, with returnEvent choosing the branch. A click turns off
 * the button's collider, slides entries of eventObject through UI_TranslateGameObject and usually
 * starts DisableParent. DisableParent waits coroutineTime, turns the collider back on, hides
 * parentObject and reactivates the objects being returned to. The wardrobe branch first sends a
 * wear request and carries on only when Update sees the shared wear result. While the collider is
 * off, Update turns it back on once the application's time-out passes, so it does not stay off
 * when no result arrives.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_ReturnButtonEvent : MonoBehaviour {

	/// <summary>
	/// Each value picks a branch in both OnClick and DisableParent, and each branch reads
	/// eventObject at fixed indexes. The array must therefore be long enough for the chosen event:
	/// up to index 3 for ArtsState, Work and NoticeDetail.
	/// </summary>
	public enum ReturnEvent			//設定返回動作
	{
		None,
		ArtsState,	//美術感覺
		Wardrobe,	//衣帽間
		Work,		//工作區
		Option,		//選項按鈕
		Salon,		//理髮
		Quest,		//號碼
		ClothesShop,//服飾店
		NoticeDetail,//通告
		Message,	//郵件
		Incident,	//事件
        Fans,       //粉絲
        Leisure_Salon,    //休閒理髮廳
        Reward,     //獎勵
        FreeAP,     //免費恢復AP
        OpenExpansionUI,   //替集合開啟UI
    }

    public ReturnEvent returnEvent = ReturnEvent.None;
	/// <summary>
	/// Static and shared by every instance. When set, the wardrobe return opens the close-up UI
	/// instead of its usual follow-up, then clears the flag.
	/// </summary>
	public static bool IsOpenCloseUp = false;

    public GameObject[] eventObject;    //需設定的物件
    /// <summary>
    /// Delay before DisableParent acts. Several events overwrite it at click time with their slide
    /// tween's delay plus duration, so the parent is hidden only after the slide ends.
    /// </summary>
    public float coroutineTime;     //等待時間

	public bool disableParent;	//禁用父物件
	public GameObject parentObject;

	/// <summary>
	/// Only the Work event reads this, to decide whether eventObject[0] and [1] come back.
	/// </summary>
	public bool enableButtons = true;	//開啟其他按鈕

	/// <summary>
	/// True only while ActiveOnClick runs; the two salon events then keep the current salon data
	/// instead of restoring the snapshot.
	/// </summary>
	bool isActiveOnClick = false;

	/// <summary>
	/// isLock and unlockDT drive the time-out: while the collider is off, Update re-enables it once
	/// DateTime.Now passes unlockDT.
	/// </summary>
	bool isLock = false;

	UI_TranslateGameObject m_Trans;

    DateTime unlockDT;

    [SerializeField]
    private bool m_CheckRoomMessage = false;

	void Start()
	{
		// Registers this button with the schedule system when the component first starts.
		SWDApplication.instance.scheduleSystem.AddReturnButton (gameObject);
	}

	void OnEnable()
	{
        // Salon screens take a snapshot of the current salon data each time the button becomes
        // active; a normal click later restores it through ResetDefaultSalonData.
        if (returnEvent == ReturnEvent.Salon || returnEvent == ReturnEvent.Leisure_Salon)
        {
            SWDApplication.instance.avatarSystem.SaveDefaultSalonData();
        }

		// Each enable starts with the collider on and no lock pending.
		SwitchCollider (true);
	}

	void Update()
	{
		// Wardrobe only: polls the static wear result that JsonSlot_Clothes sets after a wear
		// request. None and WaitingLoad mean there is nothing to handle yet.
		if ((returnEvent == ReturnEvent.Wardrobe) 
			&& (JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_None) 
			&& (JsonSlot_Clothes.wearClothesSuccess != ENUM_WearClothesResult.ENUM_WearClothesResult_WaitingLoad))
		{
			if (JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_Success) 
			{
                // On success the first event object slides and the wardrobe closes; on failure
                // only the collider is turned back on.
                if (eventObject.Length > 0)     //顯示換裝文字
                {
                    eventObject[0].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);
                }

				if (disableParent) 
				{
					SWDApplication.instance.StartCoroutine (DisableParent ());
				}
			} 
			else if (JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_Fail) 
			{
				SwitchCollider (true);
			}
			// Resetting to None means each result is handled once; any other result value is
			// dropped without action.
			JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
		}

		if (isLock) 
		{
			// Positive once the time-out set by the last SwitchCollider call has passed.
			if ((DateTime.Now-unlockDT).TotalSeconds > 0) 
			{
				SwitchCollider (true);
			}
		}
	}

	/// <summary>
	/// Public entry point that runs the same click logic as a direct click.
	/// </summary>
	public void OnMaskClick()
	{
		OnClick ();
	}

	/// <summary>
	/// NGUI calls this when the object's collider is clicked; OnMaskClick and ActiveOnClick call it
	/// too. The collider goes off first so repeated clicks cannot start the return twice.
	/// DisableParent, a failed wear result, the refused wardrobe case or the time-out turns it back
	/// on.
	/// </summary>
	void OnClick()		//複數物件
	{
		SwitchCollider (false);

        switch (returnEvent)
        {
            case ReturnEvent.None:
                break;
            case ReturnEvent.ArtsState:
                // m_Trans keeps the tween whose delay and duration set coroutineTime below.
                m_Trans = eventObject[2].GetComponent<UI_TranslateGameObject>();
                m_Trans.ActiveTranslate(true);
                eventObject[3].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    coroutineTime = m_Trans.delay + m_Trans.duration;

                    // Coroutines run on SWDApplication.instance, so they keep going after this
                    // object is hidden or destroyed; DisableParent checks for that case itself.
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }

				SWDApplication.instance.dialogueSystem.isInCGMemories = false;

				// The background is found by name and its tween plays backward. Main buttons then
				// show, and this UI's root object is destroyed after 0.55 s, the same delay passed
				// to Switch_1.
				GameObject artsState = GameObject.Find ("BG_ArtsState");
				artsState.GetComponent<UITweener> ().PlayReverse ();

                UI_MainButtonControl.instance.Switch_1(true, 0.55f);

				Destroy( transform.root.gameObject, 0.55f );

                break;
            case ReturnEvent.Wardrobe:

                bool hasChanged = false;
                int[] currWear = new int[20];
                currWear = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.ToArray();
                // Any slot that differs from the avatar system's default wear data counts as a
                // change.
                for (int i = 0; i < currWear.Length; i++)
                {
                    if (currWear[i] != SWDApplication.instance.avatarSystem.defaultWearData[i])
                    {
                        hasChanged = true;    //有換衣服
                    }
                }

                if (hasChanged)
                {
                    // A change is sent as a wear request only when slot 13 is set, or slots 10 and
                    // 11, or slots 10 and 12; the result arrives later through Update. Otherwise
                    // system sentence 1024 is shown and the button unlocks without leaving the
                    // screen.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 0)
                    {
                        JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home);
                    }
                    else if ((SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] != 0) &&
                             (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] != 0))
                    {
                        JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home);
                    }
                    else if ((SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] != 0) &&
                             (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] != 0))
                    {
                        JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home);
                    }
                    else
                    {
                        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1024));
                        SwitchCollider(true);
                    }
                }
                else 
                {
                    // Nothing changed, so the wardrobe closes at once without a request.
                    if (eventObject.Length > 0)     //顯示換裝文字
                    {
                        eventObject[0].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);
                    }

					if (disableParent)
					{
						SWDApplication.instance.StartCoroutine(DisableParent());
					}
                }
                break;
            case ReturnEvent.Work:
                // Work shows the avatar again and slides eventObject[2] and [3]; coroutineTime
                // keeps its inspector value.
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);      //喚醒偶像

                eventObject[2].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);
                eventObject[3].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }

				//顯示主選單按鈕
				UI_MainButtonControl.instance.Switch_1(true);
                break;
            case ReturnEvent.Option:
                m_Trans = eventObject[2].GetComponent<UI_TranslateGameObject>();
                m_Trans.ActiveTranslate(true);

                if (disableParent)
                {
                    coroutineTime = m_Trans.delay + m_Trans.duration;

                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Salon:

                // A normal click restores the salon data saved in OnEnable, while ActiveOnClick
                // keeps the current choice. The purchase price is cleared either way.
                if (!isActiveOnClick)
                {
                    SWDApplication.instance.avatarSystem.ResetDefaultSalonData();
                }

                SWDApplication.instance.avatarSystem.ClearSalonPurchasePrice();

                eventObject[1].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);
                eventObject[2].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Quest:
                m_Trans = eventObject[2].GetComponent<UI_TranslateGameObject>();
                m_Trans.ActiveTranslate(true);

                if (disableParent)
                {
                    coroutineTime = m_Trans.delay + m_Trans.duration;

                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.NoticeDetail:

                eventObject[2].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Message:

                eventObject[1].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }

                break;
            case ReturnEvent.Incident:

                eventObject[2].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Fans:

                eventObject[2].GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);

                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Reward:
                m_Trans = eventObject[2].GetComponent<UI_TranslateGameObject>();
                m_Trans.ActiveTranslate(true);
                if (disableParent)
                {
                    coroutineTime = m_Trans.delay + m_Trans.duration;
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.FreeAP:
                m_Trans = eventObject[2].GetComponent<UI_TranslateGameObject>();
                m_Trans.ActiveTranslate(true);
                if (disableParent)
                {
                    coroutineTime = m_Trans.delay + m_Trans.duration;
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
            case ReturnEvent.Leisure_Salon:

                if (!isActiveOnClick)
                {
                    SWDApplication.instance.avatarSystem.ResetDefaultSalonData();
                }

                SWDApplication.instance.avatarSystem.ClearSalonPurchasePrice();

                // Leisure salon hands the exit to the Leisure_BackToLeisureMap component on
                // eventObject[0], when one is present, instead of starting DisableParent. Its
                // collider therefore waits for the time-out or a later enable.
                if (disableParent)
                {
                    if (eventObject[0].GetComponent<Leisure_BackToLeisureMap>() != null)
                    {
                        eventObject[0].GetComponent<Leisure_BackToLeisureMap>().ActiveOnClick();
                    }
                }
                break;
            // These two events only run DisableParent, with no slide tween.
            case ReturnEvent.ClothesShop:
            case ReturnEvent.OpenExpansionUI:
                if (disableParent)
                {
                    SWDApplication.instance.StartCoroutine(DisableParent());
                }
                break;
        }

        // Runs after every branch, including None.
        if (m_CheckRoomMessage)
        {
            SWDApplication.instance.roomSystem.CheckShowMessage();
        }
	}

    /// <summary>
    /// Waits coroutineTime, turns the collider back on, then finishes the chosen event. Most
    /// branches hide parentObject and reactivate the screen's earlier objects, and some show the
    /// avatar again.
    /// </summary>
    IEnumerator DisableParent()
    {
		yield return new WaitForSeconds (coroutineTime);

		SwitchCollider (true);

        switch (returnEvent)
        {
            case ReturnEvent.None:
                break;
            case ReturnEvent.ArtsState:
                if(parentObject!= null) parentObject.SetActive(false);
                if (eventObject[0] != null) eventObject[0].SetActive(true);
                if (eventObject[1] != null) eventObject[1].SetActive(true);
                break;
            case ReturnEvent.Wardrobe:

                // Unity reports a destroyed component as null, and this coroutine runs on the
                // application object, so it can outlive this button.
                if (this == null)
                    yield break;

                UIPlayTween uiPlayTwBG = GetComponent<UIPlayTween>();
                if (uiPlayTwBG != null)
                    uiPlayTwBG.enabled = true;
                
                // The close-up flag takes priority over every other follow-up and is cleared, so
                // it acts once.
                if (UI_ReturnButtonEvent.IsOpenCloseUp)
                {
                    SWDApplication.instance.closeUpSystem.AddCloseUpUI();
                    UI_ReturnButtonEvent.IsOpenCloseUp = false;
                }
                else
                {
                    S_Notice_Tmp contactNotice = GameDataDB.NoticeDB.GetData(SWDApplication.instance.noticeSystem.ConatctingNotice);
                    // With a contacting notice while the agency is not in contact, or with the
                    // wardrobe opened from the shop, the leisure map loads. During agency contact,
                    // the company UI comes back behind a loading screen held for 0.4 s. Otherwise
                    // a delayed title check runs.
                    if ((contactNotice != null && !SWDApplication.instance.starAgencySystem.NoticeContacting) || SWDApplication.instance.wardrobeSystem.OpenWardrobeByShop)
                    {
                        SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
                    }
                    else if (SWDApplication.instance.starAgencySystem.NoticeContacting)
                    {
                        SWDApplication.instance.OpenLoading();
                        yield return new WaitForSeconds(0.4f);
                        SWDApplication.instance.starAgencySystem.OpenWardrobe = false;
                        SWDApplication.instance.starAgencySystem.AddCompanyUI();
                        SWDApplication.instance.CloseLoading();
                    }
                    else
                    {
                        SWDApplication.instance.titleSystem.CheckChangeTitleWithDelay(true);
                    }
                }

                // Every wardrobe exit reapplies normal-mode wear for the player's clothes image
                // and removes the wardrobe UI after 0.4 s.
                SWDApplication.instance.wardrobeSystem.DelayChangeWears(WearMode.Normal, SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage);
                SWDApplication.instance.wardrobeSystem.RemoveWardrobeUI(0.4f);
                break;
            case ReturnEvent.Work:
                if (parentObject != null) parentObject.SetActive(false);

                // Waits a further 0.2 s after hiding the parent; the buttons stay hidden while a
                // dialogue is active.
                yield return new WaitForSeconds(0.2f);

                if (enableButtons && !SWDApplication.instance.dialogueSystem.isActiveDialogue)
                {
                    if (eventObject[0] != null) eventObject[0].SetActive(true);
                    if (eventObject[1] != null) eventObject[1].SetActive(true);
                }
                break;
            case ReturnEvent.Option:
                if(parentObject!= null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                break;
            case ReturnEvent.Salon:
                if (parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                break;
            case ReturnEvent.Quest:

                // In Star_LeisureMap the quest UI is removed and every event object comes back.
                // Elsewhere, the Work and Wardrobe game buttons are enabled when the quest data
                // holds keys 101 and 104. The buttons and avatar return only when neither a quest
                // dialogue nor any other dialogue is active.
                if (SWDApplication.instance.loadedLevelName.Equals("Star_LeisureMap"))
                {
                    SWDApplication.instance.questSystem.RemoveQuestUI();

                    if (parentObject != null) parentObject.SetActive(false);

                    for (int i = 0; i < eventObject.Length; i++)
                    {
                        eventObject[i].SetActive(true);
                    }
                }
                else
                {
                    if(parentObject != null ) parentObject.SetActive(false);
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(101))
                    {
                        SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Work, true);
                    }

                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
                    {
                        SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Wardrobe, true);
                    }

                    if (!SWDApplication.instance.dialogueSystem.isQuestDialogue)
                    {
                        if (!SWDApplication.instance.dialogueSystem.isActiveDialogue)
                        {
                            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                            eventObject[0].SetActive(true);
                            eventObject[1].SetActive(true);
                        }
                    }
                }

                break;
            case ReturnEvent.ClothesShop:
                if (parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                // The clothes shop return leaves the avatar hidden, unlike most events.
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                break;
            case ReturnEvent.NoticeDetail:
                if (parentObject != null) parentObject.SetActive(false);

                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                // Index 2, which slid in OnClick, is not reactivated here.
                eventObject[3].SetActive(true);
                break;
            case ReturnEvent.Message:
                if(parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                break;
            case ReturnEvent.Incident:
                if (parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                break;
            case ReturnEvent.Fans:
                if (parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                break;
            case ReturnEvent.Leisure_Salon:
                if (parentObject != null) parentObject.SetActive(false);
                break;
            case ReturnEvent.Reward:
                if(parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                break;
            case ReturnEvent.FreeAP:
                if (parentObject != null) parentObject.SetActive(false);
                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                break;
            case ReturnEvent.OpenExpansionUI:
                if (parentObject != null) parentObject.SetActive(false);

                eventObject[0].SetActive(true);
                eventObject[1].SetActive(true);

                for (int i = 0; i < eventObject.Length; i++)
                {
                    eventObject[i].SetActive(true);
                }
                break;
        }
	}

	void SwitchCollider(bool enable)
    {
		// This can run from a coroutine after the component is destroyed, so it returns early in
		// that case.
		if (this == null) return;

        BoxCollider collider = GetComponent<BoxCollider>();
		if (collider != null) 
		{
			collider.enabled = enable;
		}
		// Every call, whether enabling or not, moves the time-out to now plus the application's
		// timeOutDuration seconds; isLock only matters while the collider is off.
		unlockDT = DateTime.Now.AddSeconds (SWDApplication.instance.timeOutDuration);

		isLock = !enable;
	}

	/// <summary>
	/// Runs OnClick with isActiveOnClick set; only the two salon events read that flag.
	/// </summary>
	public void ActiveOnClick()
	{
		// The flag holds only for this click, so later normal clicks still roll the salon back.
		isActiveOnClick = true;
		OnClick ();
		isActiveOnClick = false;
	}
}
