/*
 * Drives a dialogue overlay. StartDialogue loads a dialogue record by ID and picks the chat,
 * options, story or concert layout. It then sets the speaker name, portraits, masks, background
 * and sound, and hands the text to SetDialogueContent. In TypeWriter mode, Update reveals that
 * text one character per writeSpeed seconds, measured against server time; when the text ends it
 * re-enables the advance button and builds option buttons. StartDialogue must fill the shared
 * fields dialogueTmp, content, contentWordCount, colorStr, optionStr and optionGo before Update or
 * SetOptionButtons read them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Dialogue_Manager : MonoBehaviour
{
    /// <summary>
    /// Normal writes the whole line at once in SetDialogueContent; TypeWriter reveals it over time
    /// in Update.
    /// </summary>
    public SpeechType speechType;
    /// <summary>
    /// True only while the typewriter is still revealing the current line; Update clears it when
    /// the text is done, and EndConcertMode clears it as well.
    /// </summary>
    public bool speechOn { get; private set; }
    public bool concertMode { get; private set; }

    /// <summary>
    /// Seconds between typewriter ticks. Start copies it to defaultWriteSpeed, and StartDialogue
    /// resets it from that copy for speak, options and story records, so a later change here lasts
    /// only until the next such record.
    /// </summary>
    public float writeSpeed = 0.5f;

    /// <summary>
    /// Three slots: 0 left, 1 centre, 2 right. SetupArtistPortrait indexes 0 to 2 directly, so the
    /// array needs at least three entries.
    /// </summary>
    public UISprite[] speakerPortraits;
    public UILabel speakersName;
    public UILabel speechContent;
    public UILabel storyContent;
    public UISprite dialogueBackground;
    public GameObject concertBackground;
    public GameObject concertStarPic;
    public GameObject concertShotMask;
    public UISprite foreground;
    /// <summary>
    /// Index 0 is the mask over the player avatar and index 1 the mask over NPC portraits; many
    /// methods set both by index, so both must exist.
    /// </summary>
    public GameObject[] DialogueMask;

    public GameObject storyUI;
    public GameObject chatUI;
    public GameObject normalButton;
    public GameObject optionButton;
    /// <summary>
    /// AdjustMaskAlpha clamps it to 255 and derives both the mask alpha and maskDepth from it.
    /// </summary>
    public int maskDensity = 80;    //限制黑遮罩之透明度，不可在使用過程中使用
    public GameObject shakeTarget;
    //肉片晃動幅度
    public Vector2 shakeRange = new Vector2(1f, 1f);

    //肉片晃動時間
    public Vector2 shakeDuration = new Vector2(0.5f, 1f);

    public GameObject skipButton;
    /// <summary>
    /// Server time at which the next typewriter tick is due.
    /// </summary>
    DateTime dialogueDT;
    /// <summary>
    /// Set while the foreground fades from opaque to clear; Update clears it once alpha reaches
    /// zero.
    /// </summary>
    bool enableDialogue = false;
    /// <summary>
    /// Set from EndMaskFadeOut until EndMask runs. While it is set, Update lowers the BGM volume
    /// and EndMaskFadeOut ignores repeat calls.
    /// </summary>
    bool disableDialogue = false;
    /// <summary>
    /// Foreground alpha for the fade-in, counted down by Update.
    /// </summary>
    float alphaColor = 1f;
    S_Dialogue_Tmp dialogueTmp = null;
    int[] portraitID = null;
	int[] portraitFacial = null;
	string content = string.Empty;
	/// <summary>
	/// Index of the next character of content to reveal. It only grows, from the 0 set in
	/// SetDialogueContent up to content.Length.
	/// </summary>
	int contentWordCount;
	/// <summary>
	/// True between a '[' and the next ']' in content, while the typewriter passes over tag
	/// characters without drawing them.
	/// </summary>
	bool colorConvert;
    List<GameObject> optionList = new List<GameObject>();
    /// <summary>
    /// Parallel arrays holding option text and the target each option leads to. StartDialogue fills
    /// each with four entries for options records; both are empty until then.
    /// </summary>
    string[] optionStr = new string[0];
	int[] optionGo = new int[0];

    string playerColor = "[464646]";
    string npcColor = "[464646]";
    /// <summary>
    /// Prefix written before every revealed string and option label, switched between playerColor,
    /// npcColor and storyColor.
    /// </summary>
    string colorStr = "[464646]";
    string storyColor = "[FFFFFF]";
    /// <summary>
    /// writeSpeed as it was at Start; the base for the per-type speeds.
    /// </summary>
    float defaultWriteSpeed;

    /// <summary>
    /// Brightness for dimmed portraits, recomputed by AdjustMaskAlpha; the 0.75 here holds only
    /// until Start runs.
    /// </summary>
    float maskDepth = 0.75f;

    // Use this for initialization
    void Start()
    {
        SWDApplication.instance.InitialDialogueSystem(gameObject);
        speechOn = false;
        // Must be read before any StartDialogue changes writeSpeed, since Story records multiply
        // it by five.
        defaultWriteSpeed = writeSpeed;
        // Applies the configured mask strength, which also sets the maskDepth used to dim
        // portraits.
        AdjustMaskAlpha(maskDensity);
    }

	void OnEnable()
	{
		// Each activation starts from an opaque white foreground, which Update then fades out over
		// about one second.
		alphaColor = 1f;
		enableDialogue = true;
		foreground.color = new Color(1f, 1f, 1f, 1f);
    }

    void OnDisable() 
    {
        // Checks that both the application and the incident system exist before telling the
        // incident manager that the dialogue ended.
        if (SWDApplication.instance != null && SWDApplication.instance.incidentSystem != null)
        {
            SWDApplication.instance.incidentSystem.incidentMager.OnDialogEnd();
        }
    }

    #region "Dialogue Routine"

    // Update is called once per frame
    void Update()
    {
        if (enableDialogue)
        {
            // Subtracting frame time takes alpha from 1 to 0 in about one second. The early return
            // skips the rest of Update on the frame the fade ends.
            alphaColor -= Time.deltaTime;
            if (alphaColor <= 0f)
            {
                foreground.color = new Color(1f, 1f, 1f, 0f);
                enableDialogue = false;
                return;
            }
            else
            {
                foreground.color = new Color(1f, 1f, 1f, alphaColor);
            }
        }

        //遮幕退場淡出效果
        if (disableDialogue && SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM) == 1)
        {
            // Runs only while closing and only when the BGM setting equals 1. Each frame lowers
            // the volume by 1/60, so from 1.0 it reaches 0 after 60 frames and is clamped there.
            float bgmVolume = SWDApplication.instance.soundSetting.GetBGMVolumeFromAudioSource();
            float tmpVolume = bgmVolume - (1f / 60f);
            if (tmpVolume < 0f)
            {
                tmpVolume = 0f;
            }
            SWDApplication.instance.soundSetting.SetBGMVolumeFromAudioSource(tmpVolume);
        }

        if (speechType == SpeechType.TypeWriter && speechOn)
        {
            // A non-positive difference means the due time has passed. The next due time is set
            // first, so every branch below, early returns included, costs one tick. With
            // writeSpeed 0.5 a tick is 500 ms; Story records use 2.5 s.
            if (dialogueDT.Subtract(S_Tools.GetServerDateTime()).TotalMilliseconds <= 0)
            {
                dialogueDT = S_Tools.GetServerDateTime().AddMilliseconds(writeSpeed * 1000);

                if (contentWordCount < content.Length)
                {
					// tmpContent is colorStr plus the first contentWordCount+1 characters, so the
					// character at contentWordCount is shown on this tick.
					string tmpContent = colorStr + content.Substring(0, contentWordCount+1);

					// A '[' starts a tag that is skipped without drawing. For content
					// "[FF0000]Hi", ticks at indexes 0 to 7 draw nothing; the tick at index 7 sees
					// the ']' and ends tag mode, and index 8 draws the tag plus "H". An
					// eight-character tag therefore adds eight silent ticks.
					if (!colorConvert && content.Substring(contentWordCount, 1).Equals("["))
					{
						contentWordCount++;
						colorConvert = true;
                        return;
					}
					else if (colorConvert)
					{
						if (tmpContent.Substring(tmpContent.Length-1, 1).Equals("]"))
						{
							contentWordCount++;
							colorConvert = false;
							return;
						}
						else
						{
							contentWordCount++;
							return;	
						}
					}

					if (!colorConvert)
					{
						// Only labels whose GameObject is active are updated, so hidden labels are
						// never written.
						if (storyContent.gameObject.activeSelf)
						{
							storyContent.text = tmpContent;
						}
						if (speechContent.gameObject.activeSelf)
						{
							speechContent.text = tmpContent;
						}
						contentWordCount++;	
					}
                }
                else
                {
                    // End of text: the advance button's collider is re-enabled and, for options
                    // records, the option buttons appear. Setting speechOn to false stops further
                    // ticks until SetDialogueContent starts them again.
                    SwitchNormalButton(true);
                    if (dialogueTmp != null && dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_Options)
                    {
                        // Options get their buttons here once the first option text exists.
                        // optionStr must already hold four entries, as StartDialogue sets it, or
                        // this index throws.
                        if (!string.IsNullOrEmpty(optionStr[0]))
                        {
                            SetOptionButtons();
                        }
                    }
                    speechOn = false;
                }
            }
        }
    }

    #endregion

    #region Dialogue 晃動功能
    public void ShakeHorizon()
    {
        // Reuses the TweenPosition on shakeTarget, or adds one, and swings it between -x and +x of
        // shakeRange. Each pass lasts a quarter of shakeDuration.x, and EndShakeDialogue stops it
        // after the full duration. With a duration of 0.5, passes take 0.125 s and the stop comes
        // at 0.5 s.
        TweenPosition shake = shakeTarget.GetComponent<TweenPosition>();
        if (shake == null)
        {
            shake = shakeTarget.AddComponent<TweenPosition>();
        }
        shake.from = new Vector3(-shakeRange.x, 0f, 0f);
        shake.to = new Vector3(shakeRange.x, 0f, 0f);
        shake.duration = shakeDuration.x / 4f; //-往左-往右-往左-中央
        shake.enabled = true;
        shake.PlayForward();
        // The coroutine runs on SWDApplication.instance, so it belongs to that object and is not
        // stopped when this dialogue object is deactivated.
        SWDApplication.instance.StartCoroutine(EndShakeDialogue(shakeDuration.x));
    }

    public void ShakeVertical()
    {
        // Same as ShakeHorizon but on the y axis, using shakeRange.y and shakeDuration.y.
        TweenPosition shake = shakeTarget.GetComponent<TweenPosition>();
        if (shake == null)
        {
            shake = shakeTarget.AddComponent<TweenPosition>();
        }

        shake.from = new Vector3(0f, -shakeRange.y, 0f);
        shake.to = new Vector3(0f, shakeRange.y, 0f);
        shake.duration = shakeDuration.y / 4f; //-往左-往右-往左-中央
        shake.enabled = true;
        shake.PlayForward();
		Debug.LogWarning("ShakeVertical");
        SWDApplication.instance.StartCoroutine(EndShakeDialogue(shakeDuration.y));
    }

    IEnumerator EndShakeDialogue(float iDuration)
    {
        // After the wait, the tween is disabled and shakeTarget is set to local (0,0,0), whatever
        // point the tween had reached.
        yield return new WaitForSeconds(iDuration);
        TweenPosition SD_Shake = shakeTarget.GetComponent<TweenPosition>();
        if (SD_Shake != null)
        {
            SD_Shake.enabled = false;
            shakeTarget.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    #endregion

    #region Concert Mode
    void SetupConcertMode()
    {
        // Hides both masks and reuses the record's option fields as sprite names. Option1 is the
        // concert background and Option2 the star picture, each loaded from the scene map atlas of
        // the same name.
        DialogueMask[0].SetActive(false);
        DialogueMask[1].SetActive(false);

        concertBackground.GetComponent<UISprite>().atlas = ResourceManager.Instance.GetSceneMap(dialogueTmp.Option1);
        concertBackground.GetComponent<UISprite>().spriteName = dialogueTmp.Option1;
        concertBackground.SetActive(true);

        concertStarPic.GetComponent<UISprite>().atlas = ResourceManager.Instance.GetSceneMap(dialogueTmp.Option2);
        concertStarPic.GetComponent<UISprite>().spriteName = dialogueTmp.Option2;
        concertStarPic.SetActive(true);
        // Resetting before playing restarts the slide-in from its beginning each time a concert
        // record starts.
        concertStarPic.GetComponent<TweenPosition>().ResetToBeginning();
        concertStarPic.GetComponent<TweenPosition>().PlayForward();

        concertShotMask.SetActive(false);

        concertMode = true;
    }

    public void ConcertCameraShot()
    {
        // Reads dialogueTmp, so it needs the concert record loaded by StartDialogue. The concert
        // layers are swapped for the Option3 image on dialogueBackground. concertShotMask is
        // turned off, then on again with its colour tween reset, so the fade replays from the
        // start.
        concertBackground.SetActive(false);
        concertStarPic.SetActive(false);
        concertShotMask.SetActive(false);

        dialogueBackground.atlas = ResourceManager.Instance.GetSceneMap(dialogueTmp.Option3);
        dialogueBackground.spriteName = dialogueTmp.Option3;

        dialogueBackground.gameObject.SetActive(true);
        concertShotMask.SetActive(true);

        concertShotMask.GetComponent<TweenColor>().ResetToBeginning();
        concertShotMask.GetComponent<TweenColor>().PlayForward();
    }

    public void EndConcertMode()
    {
        // Clears only the flags; the concert sprites stay as they are until another method hides
        // them.
        speechOn = false;
        concertMode = false;
    }

    #endregion

    public void EndMaskFadeOut()
    {
        // Repeat calls are ignored while the closing fade is running.
        if (disableDialogue)
        {
            return;
        }
            
        // Zeroing alphaColor makes a running fade-in finish on its next Update. The foreground
        // then goes from clear to opaque over one second, and EndMask runs when the tween
        // finishes.
        alphaColor = 0f;

        disableDialogue = true;
        foreground.color = new Color(1f, 1f, 1f, 0f);

        TweenColor floor = this.foreground.gameObject.GetComponent<TweenColor>();
        if (floor != null)
        {
            DestroyObject(floor);
        }

        // A fresh TweenColor is added on each call, with EndMask as its only finish callback.
        floor = this.foreground.gameObject.AddComponent<TweenColor>();
        if (floor != null)
        {
            floor.from = new Color(1f, 1f, 1f, 0f);
            floor.to = new Color(1f, 1f, 1f, 1f);
            floor.duration = 1f;
            floor.style = UITweener.Style.Once;
            floor.AddOnFinished(new EventDelegate.Callback(EndMask));

            floor.ResetToBeginning();
            floor.PlayForward();
        }
		SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.MapScene);
    }

    void EndMask()
    {
        // Runs once the closing fade completes. It leaves the foreground opaque, allows a new
        // EndMaskFadeOut, hides both masks, and hands cleanup to the dialogue system before
        // turning the avatar camera back on.
        foreground.color = new Color(1f, 1f, 1f, 1f);
        disableDialogue = false; 
        DialogueMask[0].SetActive(false);
        DialogueMask[1].SetActive(false);
        SWDApplication.instance.dialogueSystem.ResetWhenEndDialogue();
        SWDApplication.instance.avatarSystem.SetAvatarCameraActive(true);
    }

    public void SkipTypeWriter()
    {
        if (colorConvert)
        {
            return;
        }
        // Jumps to the last character so the next tick draws the full line and the one after it
        // finishes. It is ignored while inside a colour tag so the tag-skipping state is not left
        // half-done; on empty content this sets 0, and the next tick then goes straight to the
        // finished branch.
        contentWordCount = Math.Max(content.Length - 1, 0);
    }

    public void SkipDialogue()
    {
        // With no current record there is nothing to skip to, so the dialogue simply ends.
        if (dialogueTmp == null)
        {
            SWDApplication.instance.dialogueSystem.EndDialogue();
            return;
        }
        int tmpGUID = dialogueTmp.GetGUID();
        int result = (tmpGUID / 100 + 1) * 100;//find the next 100; e.g: 20001 ->20100
        int nexGUID = 0;
        bool isFound = false;

        // Scans from the current ID to the end of its block of 100 for the first options record,
        // so a skip stops at the next choice. The current record is included, so skipping while on
        // an options record restarts it. The first missing ID ends the scan, so records after a
        // gap are never reached.
        for (int i = tmpGUID; i < result; i++)
        {
            S_Dialogue_Tmp tmpDT = SWDApplication.instance.dialogueSystem.GetDialogueTmp(i);
            if (tmpDT == null)
            {
                Debug.LogWarning("No Option Dialogue");
                break;
            }
            else
            {
                if (tmpDT.Type == ENUM_DialogueType.ENUM_DialogueType_Options)
                {
                    nexGUID = i;
                    isFound = true;
                    Debug.LogWarning("Next Option Dialogue : " + nexGUID);
                    break;
                }
            }
        }

        // With no choice ahead, an event-triggered dialogue calls TriggerEventFlag for the recent
        // event if the role lacks that event's flag. The masks are then reset and the dialogue
        // ends.
        if (!isFound)
        {
			// change CG scene Event flag
			int eventId = SWDApplication.instance.eventSystem.GetRecentEventID();
			S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(eventId);
			if (eventTmp != null && 
				SWDApplication.instance.dialogueSystem.triggerType == DialogueSystem.TriggerType.TriggerType_Event
				&& !SWDApplication.instance.roleSystem.GetRole_EventFlag(eventTmp.EventFlag_Set))
			{
				JsonSlot_Event.TriggerEventFlag(eventId, 0);
			}
			SetArtistColor(false);
            SWDApplication.instance.dialogueSystem.EndDialogue();
        }
        else
        {
            StartDialogue(nexGUID);
        }
        Debug.LogWarning("Max Dialogue : " + result);
    }

	public void ClearDialogueContent()
	{
		speechContent.text = string.Empty;
		storyContent.text = string.Empty;
	}

    public bool StartDialogue(int dialogueID)
    {
        //Handle the dialogue content according the speechtype.
        dialogueTmp = SWDApplication.instance.dialogueSystem.GetDialogueTmp(dialogueID);
        // When the ID has no record, this resets the masks, opens the map selection UI and returns
        // false. Otherwise it sets up the layout and returns true.
        if (dialogueTmp == null)
        {
            SetArtistColor(false);
            SWDApplication.UniDebug("Dialogue GUID[" + dialogueID + "] Null");
            SWDApplication.instance.fansEventSystem.OpenSelectUI(FansEventSystem.EScene.MapScene);
            return false;
        }

        //Clear the original content.
        speechContent.text = string.Empty;
        storyContent.text = string.Empty;

        speechOn = false;
        if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_Speak || dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_ShakeHorizon || dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_ShakeVertical)
		{
            // Speak and both shake types share the chat layout; a shake starts right after the
            // portraits are set.
            writeSpeed = defaultWriteSpeed;
            this.chatUI.SetActive(true);
            this.storyUI.SetActive(false);
            SwitchNormalButton(true);
            SetupArtistPortrait(true);
            if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_ShakeHorizon)
            {
                ShakeHorizon();
            }
            if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_ShakeVertical)
            {
                ShakeVertical();
            }
        }
        else if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_Options)
        {
            writeSpeed = defaultWriteSpeed;

            this.chatUI.SetActive(true);
            this.storyUI.SetActive(false);

            // optionStr and optionGo must be filled before SetupArtistPortrait, because it calls
            // SetDialogueContent, which in Normal mode builds buttons from optionStr at once.
            optionStr = new string[]{
                dialogueTmp.Option1, 
                dialogueTmp.Option2, 
                dialogueTmp.Option3, 
                dialogueTmp.Option4
            };

            optionGo = new int[]{
                dialogueTmp.Option1_Go, 
                dialogueTmp.Option2_Go, 
                dialogueTmp.Option3_Go, 
                dialogueTmp.Option4_Go
            };

            SetupArtistPortrait(true);
            // The advance button is off while a choice is pending. When the typewriter finishes,
            // Update turns it on again, then SetOptionButtons turns it back off.
            SwitchNormalButton(false);
        }
        else if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_Story)
        {
            // Story text ticks five times slower: the default 0.5 s becomes 2.5 s per character.
            writeSpeed = defaultWriteSpeed * 5f;
            this.storyUI.SetActive(true);
            this.chatUI.SetActive(false);
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            SetupArtistPortrait(true);
            SetDialogueContent();
            // Set after the content has started, yet typewriter output still gets the story
            // colour, because Update prefixes colorStr on every tick.
            colorStr = storyColor;
        }
        else if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_ConcertMode)
        {
            // Concert records keep whatever writeSpeed the previous record left.
            this.storyUI.SetActive(true);
            this.chatUI.SetActive(false);
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            SetupConcertMode();
        }

        //Setup background and sound
        SetDialogueBackeground(dialogueTmp.Background);
        SetDialogueSound();

        SWDApplication.instance.dialogueSystem.currentDialogue = dialogueID;
        // The avatar camera stays off until EndMask turns it back on.
        SWDApplication.instance.avatarSystem.SetAvatarCameraActive(false);
        SWDApplication.UniDebug("Start Dialogue : " + dialogueID);
        // The skip button is disabled while a date is in progress and enabled otherwise.
        if (SWDApplication.instance.loveDateSystem.isDateProcessing)
        {
            SWDApplication.instance.dialogueSystem.SwitchEnableSkipButton(false);
        }
        else
        {
            SWDApplication.instance.dialogueSystem.SwitchEnableSkipButton(true);
        }
        return true;
    }

    public void HideAllPortraitAndChatView()
    {
        // Hides every portrait, the chat view and both masks, and tells the dialogue system that
        // no dialogue is active.
        foreach (UISprite portrait in speakerPortraits)
        {
            portrait.gameObject.SetActive(false);
        }
        chatUI.SetActive(false);
        DialogueMask[0].SetActive(false);
        DialogueMask[1].SetActive(false);
        SWDApplication.instance.dialogueSystem.isActiveDialogue = false;
    }

    void SetupArtistPortrait(bool showArtistPortrait)
    {

        SWDApplication.UniDebug("Speaker : " + dialogueTmp.SpeakerName);
        // SpeakerName holds either a number or literal text. -1 clears the name; 1 shows the
        // player's role name in playerColor; any other number is an NPC ID whose ArtsName is
        // shown. An NPC ID with no data keeps the previous name and colour. "0" parses as a number
        // but is treated as text, so the label shows 0.
        if (!string.IsNullOrEmpty(dialogueTmp.SpeakerName))
        {
            int tmp;
            bool isNumber = int.TryParse(dialogueTmp.SpeakerName, out tmp);
            SWDApplication.UniDebug("Speaker : " + tmp);
            if (isNumber && tmp != 0)
            {
                if (tmp == -1)//-1 == Clear Name
                {
					speakersName.text = string.Empty;
					colorStr = npcColor;
					SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                }
                else if (tmp == 1)//1 == MC
                {
                    speakersName.text = SWDApplication.instance.roleSystem.GetRoleName();
                    colorStr = playerColor;
                }
                else if (GameDataDB.NpcDataDB.GetData(tmp) != null)
                {
                    speakersName.text = GameDataDB.NpcDataDB.GetData(tmp).ArtsName;
                    colorStr = npcColor;
                }
            }
            else if (!string.IsNullOrEmpty(dialogueTmp.SpeakerName))
            {
                speakersName.text = dialogueTmp.SpeakerName;
                colorStr = npcColor;
            }
            else
            {
                colorStr = npcColor;
                speakersName.text = string.Empty;
				SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            }
        }
		else
        {
			colorStr = npcColor;
            speakersName.text = string.Empty;
			SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        }

		SetDialogueContent();

        // The speaking slot stays full white and the others dim to maskDepth. With maskDensity 80
        // that is (255-80)/255, about 0.69. All keeps every slot bright; None dims all three.
        if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_Left)
        {
            speakerPortraits[0].color = new Color(1f, 1f, 1f);
            speakerPortraits[1].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[2].color = new Color(maskDepth, maskDepth, maskDepth);

        }
        else if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_Center)
        {
            speakerPortraits[0].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[1].color = new Color(1f, 1f, 1f);
            speakerPortraits[2].color = new Color(maskDepth, maskDepth, maskDepth);
        }
        else if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_Right)
        {
            speakerPortraits[0].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[1].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[2].color = new Color(1f, 1f, 1f);
        }
        else if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_None)
        {
            speakerPortraits[0].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[1].color = new Color(maskDepth, maskDepth, maskDepth);
            speakerPortraits[2].color = new Color(maskDepth, maskDepth, maskDepth);
        }
        else if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_All)
        {
            speakerPortraits[0].color = new Color(1f, 1f, 1f);
            speakerPortraits[1].color = new Color(1f, 1f, 1f);
            speakerPortraits[2].color = new Color(1f, 1f, 1f);
        }

        // Portrait IDs and expressions per slot, in left, centre, right order, matching the
        // speakerPortraits indexes.
        portraitID = new int[]{
            dialogueTmp.ArtistGUID_L, 
            dialogueTmp.ArtistGUID_C, 
            dialogueTmp.ArtistGUID_R
        };

        portraitFacial = new int[]{
            dialogueTmp.FacialExpression_L, 
            dialogueTmp.FacialExpression_C, 
            dialogueTmp.FacialExpression_R
        };

        // With showArtistPortrait false the sprites are only disabled; every call in this class
        // passes true.
        if (!showArtistPortrait)
        {
            for (int i = 0; i < speakerPortraits.Length; i++)
            {
                speakerPortraits[i].enabled = false;
            }
            return;
        }


        for (int i = 0; i < speakerPortraits.Length; i++)
        {
            speakerPortraits[i].enabled = true;
        }

        // The avatar is hidden first and shown again only when some slot holds ID 1.
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);

        bool isSet = false;//For detected there is  avatar on SC.
        bool isSpk = false;//For detected the speaker is showing.
        for (int i = 0; i < portraitID.Length; i++)
        {
            speakerPortraits[i].atlas = null;
            speakerPortraits[i].spriteName = string.Empty;

            // For each slot, -1 hides it, 1 hides the sprite and puts the player avatar there, and
            // any other ID loads the NPC sprite Npc_Normal_<ID> and sets its expression. isSpk
            // stops a -1 slot from hiding an avatar already placed in an earlier slot.
            if (portraitID[i] == -1)
            {
                speakerPortraits[i].gameObject.SetActive(false);
                if (!isSpk)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                }

            }
            else if (portraitID[i] == 1)
            {
                speakerPortraits[i].gameObject.SetActive(false);
                SetArtistPosition(i);
                isSpk = true;
            }
            else
            {
                speakerPortraits[i].gameObject.SetActive(true);

                //想讓NPC換表情得要用fp_event預約換表情的時間換才行
                speakerPortraits[i].atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + portraitID[i].ToString());
                speakerPortraits[i].spriteName = "Npc_Normal_" + portraitID[i].ToString();
                Dialogue_NpcTimingWink npcFacial = speakerPortraits[i].GetComponent<Dialogue_NpcTimingWink>();
                if (npcFacial != null)
                {
                    npcFacial.ChangeExpression(portraitFacial[i]);
                }
                else
                {
                    Debug.LogError("npcFacial = null");   
                }

                isSet = true;
            }
        }

        //只有藝術家 隱藏遮罩
        if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_All || !isSpk)
        {
            // Masks are set here only for All, or when no slot holds the avatar; otherwise
            // SetArtistPosition has already set them.
            CheckMaskStatus();
        }
    }

    public void ClearNpcExpression()
    {
        // Sends -1 to each portrait's expression component; a portrait without that component is
        // only logged.
        for (int i = 0; i < speakerPortraits.Length; i++)
        {
            Dialogue_NpcTimingWink npcFacial = speakerPortraits[i].GetComponent<Dialogue_NpcTimingWink>();
            if (npcFacial != null)
            {
                npcFacial.ChangeExpression(-1);
            }
            else
            {
                Debug.LogError("npcFacial = null");   
            }
        }
    }

    void setArtistPortrait(UIAtlas atlas, System.Object Data)
    {
        ((UISprite)Data).atlas = atlas;
    }

    void SetArtistPosition(int pos)
    {
        // Slots 0, 1 and 2 put the avatar at x -0.7, 0 and 0.7, with y -1.9 and scale 1.5. Any
        // other slot leaves the position at zero.
        Vector3 artPtion = new Vector3();

        //Modified for adjust model size.
        Vector3 artScale = new Vector3(1.5f, 1.5f, 1f);
        if (pos == 0)
        {
            artPtion = new Vector3(-0.7f, -1.9f, 1f);
        }
        else if (pos == 1)
        {
            artPtion = new Vector3(0f, -1.9f, 1f);
        }
        else if (pos == 2)
        {
            artPtion = new Vector3(0.7f, -1.9f, 1f);
        }

        SWDApplication.instance.avatarSystem.SetAvatarPosition(artPtion);
        SWDApplication.instance.avatarSystem.SetAvatarScale(artScale);

        // Compares the speaker enum's integer value with the slot plus one. If the avatar's slot
        // is the speaker, SetArtistColor(false) leaves the avatar unmasked and masks the NPCs;
        // otherwise the avatar is masked. In both cases the All and None overrides in
        // SetArtistColor still apply.
        if ((int)dialogueTmp.SpeakerPos == pos + 1)
        {
            SetArtistColor(false);
        }
        else
        {
            SetArtistColor(true);
        }
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    /// <summary>
    /// Mask 0 covers the avatar and mask 1 the NPCs. All speaking clears both masks, and None
    /// dims only the avatar, whatever isGary says.
    /// </summary>
    public void SetArtistColor(bool isGary)
    {
        DialogueMask[0].SetActive(isGary);//Mask Avatar
        DialogueMask[1].SetActive(!isGary);//Mask NPC
        // The override checks run after the two basic lines, so they decide the final state.
        if (dialogueTmp != null)
        {
            if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_All)
            {
                DialogueMask[0].SetActive(false);
                DialogueMask[1].SetActive(false);
            }
            else if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_None)
            {
                DialogueMask[0].SetActive(true);
                DialogueMask[1].SetActive(false);
            }
        }
    }

    public void CheckMaskStatus()
    {
        // Without a record nothing changes. All clears both masks; every other position masks only
        // the NPCs and leaves the avatar clear.
        if (dialogueTmp != null)
        {
            if (dialogueTmp.SpeakerPos == ENUM_SpeakerPosType.ENUM_SpeakerPosType_All)
            {
                DialogueMask[0].SetActive(false);
                DialogueMask[1].SetActive(false);
            }
            else
            {
                DialogueMask[0].SetActive(false);
                DialogueMask[1].SetActive(true);
            }
        }   
    }

    public void SetOptionButtons()
    {
        // Earlier clones are destroyed first, so repeated calls do not stack buttons.
        ClearOptionList();

        //Find how many options
        int optionCount = 0;

        // Counts options from the first entry up to the first empty one, so a gap hides every
        // later option. With four entries and the third one empty, only two buttons appear.
        for (int i = 0; i < optionStr.Length; i++)
        {
            Debug.Log("Option : " + i);
            if (string.IsNullOrEmpty(optionStr[i]))
            {
                break;
            }
            optionCount++;
        }

        float offsetY = 0;
        // Spacing shrinks as the option count grows: 2 options give 160, 3 give 120, 4 give 80,
        // and a single option needs none.
        if (optionCount == 1)
        {
            offsetY = 0f;
        }
        if (optionCount == 2)
        {
            offsetY = 160f;
        }
        else if (optionCount == 3)
        {
            offsetY = 120f;
        }
        else if (optionCount == 4)
        {
            offsetY = 80f;
        }

        // level counts the buttons placed so far, and each button is offset by offsetY*level in y
        // from optionButton. With three options, option 3 sits at the template's y, option 2 at
        // y+120 and option 1 at y+240.
        int level = 0;
        if (SWDApplication.instance.loveDateSystem.isDateProcessing)
        {
            List<GameObject> tmpOpList = new List<GameObject>();

            // During a date, the clones are named by number and the list is reordered by random
            // swaps before placement.
            for (int i = optionCount; i > 0; i--)
            {
                GameObject option = Instantiate(optionButton) as GameObject;
                option.name = i.ToString();
                tmpOpList.Add(option);
            }

            //Shuffle
            int n = tmpOpList.Count;
            while (n > 1)
            {
                n--;
                int k = UnityEngine.Random.Range(0, tmpOpList.Count);
                GameObject value = tmpOpList[k];
                tmpOpList[k] = tmpOpList[n];
                tmpOpList[n] = value;
            }

            for (int i = tmpOpList.Count; i > 0; i--)
            {
                GameObject option = tmpOpList[i - 1];
                if (option != null)
                {
                    // Setting transform.parent keeps the world transform, so the local position
                    // and scale are set afterwards to place the clone relative to the template.
                    option.transform.parent = optionButton.transform.parent;
                    option.transform.localPosition = new Vector3(optionButton.transform.localPosition.x, optionButton.transform.localPosition.y + (offsetY * level), optionButton.transform.localPosition.z);
                    option.transform.localScale = new Vector3(1f, 1f, 1f);
                    Dialogue_NextContent nextContent = option.GetComponent<Dialogue_NextContent>();
                    if (nextContent != null)
                    {
                        // i is 1-based, so entry i-1 of optionStr and optionGo fills this button,
                        // with colorStr prefixed to the text.
                        nextContent.SetOptionContent(i, optionGo[i-1], colorStr + optionStr[i-1]);
                    }
                    option.SetActive(true);
                    optionList.Add(option);
                    level++;
                }    
            }      
        }
        else
        {
            // Counts down, so the last option is placed first, at level 0.
            for (int i = optionCount; i > 0; i--)
            {

                GameObject option = Instantiate(optionButton) as GameObject;
                if (option != null)
                {
                    option.transform.parent = optionButton.transform.parent;
                    option.transform.localPosition = new Vector3(optionButton.transform.localPosition.x, optionButton.transform.localPosition.y + (offsetY * level), optionButton.transform.localPosition.z);
                    option.transform.localScale = new Vector3(1f, 1f, 1f);
                    Dialogue_NextContent nextContent = option.GetComponent<Dialogue_NextContent>();
                    if (nextContent != null)
                    {
                        nextContent.SetOptionContent(i, optionGo[i-1], colorStr + optionStr[i-1]);
                    }
                    option.SetActive(true);
                    optionList.Add(option);
                    level++;
                }
            }
        }
        
        // Leaves the advance button off, so only an option button can move the dialogue on.
        SwitchNormalButton(false);
    }

    public void ClearOptionList()
    {
        for (int i = 0; i < optionList.Count; i++)
        {
            DestroyObject(optionList[i]);
        }

        optionList.Clear();
    }

    public void SwitchNormalButton(bool enable)
    {
        // Toggles the advance button's BoxCollider, which is what receives clicks in NGUI; the
        // button stays visible.
        normalButton.GetComponent<BoxCollider>().enabled = enable;
        SWDApplication.UniDebug("Switch Button : " + enable);
    }

    void SetDialogueContent()
    {
        // Normal mode writes the full line to whichever labels are active and builds option
        // buttons at once. TypeWriter mode stores the text and arms Update.
        if (speechType == SpeechType.Normal)
        {
            if (storyContent.gameObject.activeSelf)
            {
                storyContent.text = colorStr + GetReplaceSpeechContent(dialogueTmp);
            }
            if (speechContent.gameObject.activeSelf)
            {
                speechContent.text = colorStr + GetReplaceSpeechContent(dialogueTmp);
            }

            if (dialogueTmp.Type == ENUM_DialogueType.ENUM_DialogueType_Options)
            {
                if (!string.IsNullOrEmpty(optionStr[0]))
                {
                    SetOptionButtons();
                }
            }
        }
        else if (speechType == SpeechType.TypeWriter)
        {
            content = GetReplaceSpeechContent(dialogueTmp);
            SWDApplication.UniDebug("Content : " + content);
            contentWordCount = 0;
            speechOn = true;
            // The first character appears one writeSpeed after this call, not immediately.
            dialogueDT = S_Tools.GetServerDateTime().AddMilliseconds(writeSpeed * 1000);
        }
    }

    public void SetDialogueBackeground(int id)
    {
        // ID 0 keeps the current background. -1 shows a fixed room image inside CG memories and
        // hides the background otherwise. Any other ID loads BaseMap_Scene_<ID>. Whenever the
        // atlas is found, the one-second foreground fade-in also restarts.
        if (id == 0)
        {
            return;
        }

        if (id == -1)
        {
            if (SWDApplication.instance.dialogueSystem.isInCGMemories)
            {
                dialogueBackground.gameObject.SetActive(true);

                UIAtlas dialogueAlt = ResourceManager.Instance.GetRoom("BaseMapRoomA01"); //用A_01因為條件比較少
                if (dialogueAlt != null)
                {
                    dialogueBackground.atlas = dialogueAlt;
                    dialogueBackground.spriteName = "BaseMap_Room_A_01";
                    alphaColor = 1f;
                    enableDialogue = true;
                    foreground.color = new Color(1f, 1f, 1f, 1f);
                }
            }
            else
            {
                dialogueBackground.gameObject.SetActive(false);
            }
        }
        else
        {
            dialogueBackground.gameObject.SetActive(true);
            string mapStr = "BaseMap_Scene_" + id.ToString();
            UIAtlas dialogueAlt = ResourceManager.Instance.GetSceneMap(mapStr);
            if (dialogueAlt != null)
            {
                dialogueBackground.atlas = dialogueAlt;
                dialogueBackground.spriteName = "BaseMap_Scene_" + id.ToString();
                alphaColor = 1f;
                enableDialogue = true;
                foreground.color = new Color(1f, 1f, 1f, 1f);
            }
            SWDApplication.UniWarningDebug("Set Dialogue Background : " + mapStr);
        }
    }

    public void AdjustMaskAlpha(int alphaValue)
    {
        // Values above 255 are clamped to 255. Mask alpha is value/255 and maskDepth is its
        // complement: 80 gives an alpha of about 0.31 and a portrait brightness of about 0.69. A
        // stronger mask therefore also dims inactive portraits more.
        int tmpAlpha = alphaValue;
        if (tmpAlpha > 255)
        {
            tmpAlpha = 255;  
        }
        maskDepth = (255f - tmpAlpha) / 255f;
        float alpha = tmpAlpha / 255f;
        // Mask 0 is drawn through a MeshRenderer material and mask 1 is an NGUI sprite, so each is
        // tinted in its own way.
        DialogueMask[0].GetComponent<MeshRenderer>().material.color = new Color(0f, 0f, 0f, alpha);
        DialogueMask[1].GetComponent<UISprite>().color = new Color(0f, 0f, 0f, alpha);
    }

    //Play the background music and dialogue's sound.
    void SetDialogueSound()
    {
        // Music and sound are both optional; an empty field skips its call.
        if (!string.IsNullOrEmpty(dialogueTmp.Music))
        {
            SWDApplication.instance.soundSetting.SetSoundAndPlay(dialogueTmp.Music, true);
        }

        if (!string.IsNullOrEmpty(dialogueTmp.Sound))
        {
            SWDApplication.instance.soundSetting.PlayEffectSound(dialogueTmp.Sound, 1f);
        }
    }

    string GetReplaceSpeechContent(S_Dialogue_Tmp dialogue)
    {
        // Null or empty text returns an empty string, which makes the typewriter finish on its
        // first tick.
        string contentStr = dialogue.SpeechContent;

        if (string.IsNullOrEmpty(contentStr))
        {
            return string.Empty;
        }

        // Tokens are replaced before the typewriter sees the text, so they are not taken for tags.
        // [e] becomes a line break, and [ma], [mb] and [mn] become the player's names.
        string outContent = contentStr.Replace("[e]", "\n");

        outContent = outContent.Replace("[ma]", SWDApplication.instance.roleSystem.GetRoleName());
        outContent = outContent.Replace("[mb]", SWDApplication.instance.roleSystem.GetRoleBabyName());
        outContent = outContent.Replace("[mn]", SWDApplication.instance.roleSystem.GetRoleNickName());

        // [clo] is replaced only when the clothes record exists. An unreplaced token stays in the
        // text, and the typewriter then skips it like a tag.
        if (GameDataDB.ClothesDB.GetData(dialogue.ClothesGUID) != null)
        {
            outContent = outContent.Replace("[clo]", GameDataDB.ClothesDB.GetData(dialogue.ClothesGUID).Name);
        }

        if (GameDataDB.NpcDataDB.GetData(dialogue.ClothesGUID) != null)
        {
            outContent = outContent.Replace("[pa]", GameDataDB.NpcDataDB.GetData(dialogue.ClothesGUID).ArtsName);
            outContent = outContent.Replace("[pb]", GameDataDB.NpcDataDB.GetData(dialogue.ClothesGUID).BabyName);
            outContent = outContent.Replace("[pn]", GameDataDB.NpcDataDB.GetData(dialogue.ClothesGUID).NickName);
        }

        return outContent;
    }
    /// <summary>
    /// Chooses how SetDialogueContent presents a line: all at once, or character by character
    /// through Update.
    /// </summary>
    public enum SpeechType
    {
        Normal,
        TypeWriter
    }
}
