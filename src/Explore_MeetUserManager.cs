/*
 * Runs an encounter with another player during exploration. SetUserAvatar dresses the shared
 * avatar in that player's wear, hair and salon parts, builds the greeting, and slides the avatar
 * in while a black subtitle screen appears. Clicking the background hides the subtitle and shows
 * up to four topic options. Picking a topic grays the other options, shows that topic's reply, and
 * sends the answer two seconds later. ShowRewardPoint shows the points, and Request then swaps in
 * the two visit options: leave, or invite or visit the player. The avatar's camera depth,
 * position, scale and active state are saved on entry and restored by CloseMeetUserUI before the
 * object destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Explore_MeetUserManager : MonoBehaviour {

    // 選項按鈕建物件
    [SerializeField]
    private GameObject  m_OptionQuest;
    // 選項按鈕見物件
    [SerializeField]
    private GameObject  m_OptionVisit;

    // 對象好友已滿提示物件
    [SerializeField]
    private GameObject  m_MessageBox;

    // 對話視窗
    [SerializeField]
    private GameObject m_DialogBoxGO;
    // 對話內容
    public UILabel meetContent;
    // 對話選項按鈕群
    public GameObject[] optionButtons;


    // 功能按鈕群
    [SerializeField]
    private GameObject[] m_VisitOptionButtons;

    // 對話選項開始黑屏
    [SerializeField]
    private GameObject m_BlackSubtitleGO;

    public UISprite sceneBackground;   // 背景
    public UISprite sceneMask;         // 前景
    public GameObject meetLabels;
    public UILabel addPointLabel;
    public UILabel subPressureLabel;

    /// <summary>
    /// Set by SetSubPressure and shown by ShowRewardPoint; a value of zero hides the whole pressure
    /// row.
    /// </summary>
    int changePressure;  // 增減幾點壓力值

    /// <summary>
    /// Kept so Request can put the met player's name into the follow-up line.
    /// </summary>
    S_AppearPlayer m_AppearPlayer;

    /// <summary>
    /// Role ID of the met player; CheckFriend matches it against the friend list, and it is sent
    /// with the topic answer, the friend request and the visit request.
    /// </summary>
    int m_MeetUserID;
    /// <summary>
    /// Passed unchanged to ApplyForSocial.
    /// </summary>
    bool m_FriendFull;

    /// <summary>
    /// Awake fills this with five placeholder entries so SetTopicTmp and SetOptionContent can
    /// assign by index 0 to 4 without growing the list; assigning at index 5 or more would throw.
    /// </summary>
    List<S_Topic_Tmp> topicTmpList = new List<S_Topic_Tmp>();

    /// <summary>
    /// The camera, depth, scale, position and active flag are captured so CloseMeetUserUI can put
    /// the shared avatar back as it was before the meeting.
    /// </summary>
    Camera avatarCamera;
    float avatarCameraDepth;
    Vector3 avatarScale;
    Vector3 avatarPosition;
    bool m_AvatarEnable;

    void Awake() {
        // i <= 4 gives five entries, one more than the four option click handlers reach.
        for (int i = 0; i <= 4; i++)
            topicTmpList.Add(new S_Topic_Tmp());

        // The depth is read once here; SetUserAvatar raises it to 7 and CloseMeetUserUI writes
        // this value back.
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
        if (avatarCamera != null) {
            avatarCameraDepth = avatarCamera.depth;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void SetUserAvatar(S_AppearPlayer appearPlayer) {
        // With null data only a warning is logged, but the avatar is still moved, shown and slid
        // in, and the fade still starts.
        if (appearPlayer != null) {
            m_AppearPlayer = appearPlayer;
            m_MeetUserID = appearPlayer.iRoleID;
            m_FriendFull = appearPlayer.bFriendFull;

            // Existing wear is cleared, then each wear ID and each salon ID is applied in array
            // order, with the hair colour set in between.
            SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
            if (appearPlayer.sWearID != null) {
                for (int i = 0; i < appearPlayer.sWearID.Length; i++) {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(appearPlayer.sWearID[i], false);
                }
            }

            //髮色
            SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(appearPlayer.iHairColor);

            //新骨架
            if (appearPlayer.sSalonID != null) {
                for (int i = 0; i < appearPlayer.sSalonID.Length; i++) {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(appearPlayer.sSalonID[i], false);
                }
            }

            //實裝主題設定對白
            bool isFriend = CheckFriend();
            // The scene may be null; then the background is left as it is and the scene-less
            // sentence formats are used.
            S_Scene_Tmp scene = GameDataDB.SceneDB.GetData(SWDApplication.instance.exploreSystem.exploreSceneID);
            SetMeetBackground(scene);

            string sexMark = "";
            // For a non-friend the friend slot in the format is filled with an empty string.
            string friendMark = isFriend ? SentenceManager.GetSystemSentence(9060) : string.Empty;
            string nameMark = "";
            S_ArtistTitleData_Tmp titleTmp = GameDataDB.ArtistTitleDataDB.GetData(appearPlayer.iTitle);
            // The title name is used only when the title data exists and the local title system
            // reports a level above zero for that title ID.
            if (titleTmp != null && SWDApplication.instance.titleSystem.GetTitleLevel(appearPlayer.iTitle) > 0) {
                nameMark = titleTmp.TitleName;
            }

            if (scene != null) {
                // Despite its name, sexMark holds the whole greeting: this format takes scene
                // name, friend mark, title and role name in that order, and the else branch uses
                // the same arguments without the scene name.
                sexMark = string.Format(SentenceManager.GetSystemSentence(9058), new object[] {
					scene.Name,
					friendMark,
					nameMark,
					appearPlayer.strRoleName
				});
            }
            else {
                sexMark = string.Format(SentenceManager.GetSystemSentence(9059),
                    friendMark,
                    nameMark,
                    appearPlayer.strRoleName
                    );
            }
            SetMeetDialogueContent(sexMark);

            //對白黑屏字型
            if(m_BlackSubtitleGO != null)
            {
                // The subtitle label gets matching text from its own pair of sentences, with the
                // same arguments and the same scene or no-scene choice.
                UILabel label = m_BlackSubtitleGO.GetComponentInChildren<UILabel>();
                if(label != null)
                {
                    if (scene != null)
                        label.text = string.Format(SentenceManager.GetSystemSentence(9064), new object[] {
					scene.Name,
					friendMark,
					nameMark,
					appearPlayer.strRoleName
				});
                    else
                    {
                        label.text = string.Format(SentenceManager.GetSystemSentence(9065),
                        friendMark,
                        nameMark,
                        appearPlayer.strRoleName
                        );
                    }
                }
            }
            
        }
        else {
            SWDApplication.UniWarningDebug("ERROR:玩家資料結構空值！");
        }

        // These are read before the avatar is repositioned and rescaled below, so they hold the
        // pre-meeting values for CloseMeetUserUI.
        avatarScale = SWDApplication.instance.avatarSystem.GetAvatarSize();
        avatarPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        m_AvatarEnable = SWDApplication.instance.avatarSystem.GetAvatarActive();

        // Unlocked and unfrozen for the meeting; CloseMeetUserUI reverses both.
        SWDApplication.instance.mastersSystem.LockAvatar(false);
        SWDApplication.instance.avatarSystem.FreezeSwitch(false);

        if (avatarCamera != null)
        {
            avatarCamera.depth = 7;
        }

        // This start point equals the moveIn start of AvatarMove, so the slide begins without a
        // jump.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-2.6f, -2.23f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.9f, 1.9f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);

        // After a 0.5 s delay, the avatar slides from x -2.6 to x -0.6 over 0.3 s.
        SWDApplication.instance.StartCoroutine(AvatarMove(true, 0.3f, 0.5f));

        // Brings up the black subtitle; OnClickBG later passes the same object in the first slot,
        // with OnSubtitleFadeOut as the callback.
        UIFade.FadeOutFadeIn(null, m_BlackSubtitleGO, null, null, 1f, true);
    }

    /// <summary>
    /// moveIn true slides x from -2.6 to -0.6, and false slides it back; y and z stay fixed.
    /// </summary>
    IEnumerator AvatarMove(bool moveIn, float duration, float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        Vector3 init  = Vector3.zero;
        Vector3 dest  = Vector3.zero;

        switch (moveIn)
        {
            case false:
                init = new Vector3(-0.6f, -2.23f, 1.0f);
                dest = new Vector3(-2.6f, -2.23f, 1.0f);
                break;
            case true:
                init = new Vector3(-2.6f, -2.23f, 1.0f);
                dest = new Vector3(-0.6f, -2.23f, 1.0f);
                break;
        }
        float timer = 0;

        while (timer < 1.0f)
        {
            // Normalised progress: with duration 0.3 and about 0.0167 s per frame, timer grows
            // about 0.056 per frame, so the slide takes about 18 frames. Vector3.Lerp clamps t, so
            // the last overshooting step lands exactly on dest.
            timer += Time.deltaTime / duration;
            SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(init, dest, timer));

            yield return 0;
        }


    }

    /// <summary>
    /// 設定對話內容
    /// </summary>
    public void SetMeetDialogueContent(string content)
    {
        // 設定對話內容
        if (meetContent != null)
        {
            // Each dialogue line gets this NGUI colour tag prefix.
            meetContent.text = "[464646]" + content;
        } else {
            SWDApplication.UniWarningDebug("ERROR:未設置對話內容介面參照!");
        }
    }


    /// <summary>
    /// Stores a topic without touching the buttons; an unknown topic ID leaves the previous entry
    /// in place.
    /// </summary>
    public void SetTopicTmp(int iValue, int topicID) {
        S_Topic_Tmp tmp = GameDataDB.TopicDB.GetData(topicID);

        if (tmp != null) {
            topicTmpList[iValue] = tmp;
        }
    }

    /// <summary>
    /// 設定選項
    /// </summary>
    public void SetOptionContent(int iValue, int topicID)
    {
        // The topic group is shown and the visit group hidden on every call, even when the index
        // is then rejected.
        if (m_OptionQuest != null)
            m_OptionQuest.SetActive(true);

        if (m_OptionVisit != null)
            m_OptionVisit.SetActive(false);

        // An index past the buttons returns without storing the topic, unlike SetTopicTmp.
        if (iValue >= optionButtons.Length)
        {
            return;
        }

        S_Topic_Tmp tmp = GameDataDB.TopicDB.GetData(topicID);

        if (tmp != null)
        {
            // 設定對話內容
            if (optionButtons[iValue] != null)
            {
                UILabel option = optionButtons[iValue].GetComponentInChildren<UILabel>();

                if (option != null)
                {
                    option.text = "[464646]" + tmp.Subject;
                }
                else
                {
                    SWDApplication.UniWarningDebug("ERROR:未設置選項" + iValue + "內容介面參照!");
                }
            }

            // The topic is stored even when the button has no label, so selecting it still works.
            topicTmpList[iValue] = tmp;
        }
    }

    void SetMeetBackground(S_Scene_Tmp sceneTmp)
    {
        if (sceneTmp != null)
        {
            // The atlas and the sprite name both come from the scene's ImagePath.
            sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
            sceneBackground.spriteName = sceneTmp.ImagePath;
        }
    }

    /// <summary>
    /// 點擊選項1
    /// </summary>
    public void ClickOptionOne()
    {
        SelectedOption(0);
    }

    /// <summary>
    /// 點擊選項2
    /// </summary>
    public void ClickOptionTwo()
    {
        SelectedOption(1);
    }

    /// <summary>
    /// 點擊選項3
    /// </summary>
    public void ClickOptionThree()
    {
        SelectedOption(2);
    }

    /// <summary>
    /// 點擊選項4
    /// </summary>
    public void ClickOptionFour()
    {
        SelectedOption(3);
    }

    void SelectedOption(int index)
    {
        // This guards only against the list's five entries.
        if (index >= topicTmpList.Count)
            return;

        SetMeetDialogueContent(topicTmpList[index].Content);

        // 將不選擇的按鈕設為灰色
        for (int i = 0; i < optionButtons.Length; i++)
        {
            // Every collider is disabled, including the chosen one, so a second answer cannot be
            // picked; the other buttons are tinted to half brightness.
            optionButtons[i].GetComponentInChildren<BoxCollider>().enabled = false;

            if (i == index)
            {
                continue;
            }
            else
            {
                // UI調整灰色
                optionButtons[i].GetComponentInChildren<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            }
        }

        StartCoroutine(SendAnser(index));
    }

    IEnumerator SendAnser(int index)
    {
        yield return new WaitForSeconds(2f);
        // The chosen topic's QuestionsType is sent for the met player once the reply has been
        // shown for two seconds.
        JsonSlot_Explore.TopicAnswer(0, m_MeetUserID, topicTmpList[index].QuestionsType);
    }

    public void SetSubPressure(int iChangePressure) {
        changePressure = iChangePressure;
    }

    /// <summary>
    /// The pressure label reads the change, then "=", then the current total; for example, a change
    /// of -3 with a total of 12 shows "-3 = 12".
    /// </summary>
    public void ShowRewardPoint(int iPoint) {
        addPointLabel.text = "+" + iPoint;
        subPressureLabel.text = changePressure + " = " + SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);

        if (changePressure == 0) {
            subPressureLabel.gameObject.transform.parent.gameObject.SetActive(false);
        } else {
            subPressureLabel.gameObject.transform.parent.gameObject.SetActive(true);
        }


        meetLabels.SetActive(true);

        // Invoke looks Request up by name, so renaming Request breaks this call silently.
        Invoke("Request", 2f);

    }

    /// <summary>
    /// The follow-up line differs for friends and non-friends, then the topic group is replaced by
    /// the visit group.
    /// </summary>
    void Request() {

        bool isFriend = CheckFriend();
        if (!isFriend) {
            SetMeetDialogueContent(string.Format(SentenceManager.GetSystemSentence(9061), m_AppearPlayer.strRoleName));
        }
        else {
            SetMeetDialogueContent(string.Format(SentenceManager.GetSystemSentence(9062), m_AppearPlayer.strRoleName));
        }

        meetLabels.SetActive(false);

        if (m_OptionQuest != null)
            m_OptionQuest.SetActive(false);
        if (m_OptionVisit != null)
            m_OptionVisit.SetActive(true);

    }

    /// <summary>
    /// 拜訪按鈕1離開
    /// </summary>
    public void ClickVisitOptionOne()
    {
        SelectedVisitOption(0);
    }

    /// <summary>
    /// 拜訪按鈕2邀請PlayerID
    /// </summary>
    public void ClickVisitOptionTwo()
    {
        SelectedVisitOption(1);
    }

    void SelectedVisitOption(int index)
    {
        // Only indexes 0 and 1 pass, and the loop below assumes at least two visit buttons.
        if (index > 1)
        {
            return;
        }

        if (m_VisitOptionButtons == null)
        {
            return;
        }

        // 將不選擇的按鈕設為灰色
        for (int i = 0; i < 2; i++)
        {
            m_VisitOptionButtons[i].GetComponentInChildren<BoxCollider>().enabled = false;

            if (i == index)
            {
                continue;
            }
            else
            {
                // UI調整灰色
                m_VisitOptionButtons[i].GetComponentInChildren<UISprite>().color = Color.grey;
            }
        }

        // Leaving: CloseUIReady starts the 0.3 s slide-out, and the close runs 0.5 s later so the
        // slide finishes first.
        if (index == 0)
        {
            CloseUIReady();
            Invoke("CloseMeetUserUI", 0.5f);
        }
        else {
            // The second button invites a non-friend and visits a friend.
            bool isFriend = CheckFriend();
            if (!isFriend) {
                InviteFriend();
            } else {
                VisitFriend();
            }
        }
    }

    void InviteFriend() {
        // If the local friend list is full, only the message box appears; the meeting stays open
        // until OnClickFullMessage closes it.
        if (SWDApplication.instance.roleSystem.CheckFriendFull()) {
            if (m_MessageBox != null) {
                m_MessageBox.SetActive(true);
            }
        }
        else {
            JsonSlot_Social.ApplyForSocial(m_MeetUserID, m_FriendFull);
            CloseUIReady();
            Invoke("CloseMeetUserUI", 0.5f);
        }
    }

    public void OnClickFullMessage() {
        if (m_MessageBox != null) {
            m_MessageBox.SetActive(false);
        }

        CloseUIReady();
        Invoke("CloseMeetUserUI", 0.5f);
    }

    void VisitFriend() {
        // This only sends the visit request; OnVisitSuccess builds the room from the returned
        // data.
        JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_AppearPlayer, m_MeetUserID, 0);
    }

    public void OnVisitSuccess(S_VisitData visitData) {
        // The VisitRoot prefab is instantiated and the room opened with OnVisitFinished as its
        // close callback, and the meeting panels are hidden. If the prefab is missing, the meeting
        // closes at once without the slide-out.
        GameObject go = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");

        if (go != null) {
            GameObject instanceGO = GameObject.Instantiate(go) as GameObject;

            VisitManager visitManager = instanceGO.GetComponent<VisitManager>();
            if (visitManager != null) {
                visitManager.OpenVisitRoom(visitData, null, OnVisitFinished, null, false);
            }

            if (m_OptionQuest != null) {
                m_OptionQuest.SetActive(false);
            }
            if (m_OptionVisit != null) {
                m_OptionVisit.SetActive(false);
            }
            if (m_DialogBoxGO != null) {
                m_DialogBoxGO.SetActive(false);
            }
        }
        else {
            SWDApplication.UniWarningDebug("ERROR:未設置拜訪介面。");
            CloseMeetUserUI();
        }

    }

    /// <summary>
    /// Finishing the visit room also ends the meeting.
    /// </summary>
    void OnVisitFinished(object obj) {
        CloseMeetUserUI();
    }


    public void OnClickRoomReturn() {

    }

    /// <summary>
    /// Linear scan of the friend values; null entries are skipped.
    /// </summary>
    bool CheckFriend() {
        foreach (S_SocialData itr in SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Values) {
            if (itr != null) {
                if (itr.iTargetRoleID == m_MeetUserID) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// This hides the panels and starts the slide-out but restores nothing, so CloseMeetUserUI must
    /// follow.
    /// </summary>
    void CloseUIReady()
    {
        if (m_OptionVisit != null)
            m_OptionVisit.SetActive(false);

        if (m_DialogBoxGO != null)
            m_DialogBoxGO.SetActive(false);

        if (meetLabels != null)
            meetLabels.SetActive(false);

        // Started on the application object rather than this one, so the slide is not tied to this
        // component's lifetime.
        SWDApplication.instance.StartCoroutine(AvatarMove(false, 0.3f, 0f));
    }

    /// <summary>
    /// Relocks and refreezes the avatar, restores the saved camera depth, position, scale and
    /// active flag, then destroys this meeting object.
    /// </summary>
    void CloseMeetUserUI()
    {
        SWDApplication.instance.mastersSystem.LockAvatar(true);
        SWDApplication.instance.avatarSystem.FreezeSwitch(true);

        if (avatarCamera != null)
        {
            avatarCamera.depth = avatarCameraDepth;
        }

        SWDApplication.instance.avatarSystem.SetAvatarPosition(avatarPosition);
        SWDApplication.instance.avatarSystem.SetAvatarScale(avatarScale);
        SWDApplication.instance.avatarSystem.SetAvatarActive(m_AvatarEnable);

        Destroy(gameObject);
    }

    public void OnClickBG()
    {
        UIFade.FadeOutFadeIn(m_BlackSubtitleGO, null, OnSubtitleFadeOut, null, 0f, true);
    }

    void OnSubtitleFadeOut(object obj)
    {
        if (m_OptionQuest != null)
            m_OptionQuest.SetActive(true);

        if (m_DialogBoxGO != null)
            m_DialogBoxGO.SetActive(true);

        // Fills at most four labels from the stored topics, whether they came from SetTopicTmp or
        // SetOptionContent.
        for (int i = 0, imax = Mathf.Min(optionButtons.Length, 4); i < imax; i++)
        {
            UILabel option = optionButtons[i].GetComponentInChildren<UILabel>();

            if (option != null)
            {
                option.text = "[464646]" + topicTmpList[i].Subject;
            }
        }
    }
}
