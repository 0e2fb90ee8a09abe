/*
 * Drives one step of an in-game tutorial by switching the GameObjects in parameters on and off
 * according to the player's quest states, worn items, current scene, notices and date state. The
 * guideStep value picks which branch of TrigUserGuide, of the polling block in Update, of
 * ActiveAfterFinishStep and of the click handlers applies to this instance. TrigUserGuide runs on
 * every enable and, when updateStatus is set, again on a frame-count timer. For some steps it sets
 * holdUpdate, which makes Update poll each frame until a target condition appears and then, for
 * most steps, clears it. Progress is written back through JsonSlot_Quest.SetQuest, user prefs and
 * the guide system's game button flags, and other steps read those back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserGuide_Trigger : MonoBehaviour
{
	/// <summary>
	/// Each value selects one branch in the methods below, and a value with no branch in a given
	/// method makes that call do nothing. Unity stores serialized enum fields by their integer
	/// value, so inserting or reordering entries would shift the step already chosen on existing
	/// scene objects.
	/// </summary>
	public enum GuideStep
	{
		GuideStep_FirstQuest,
		GuideStep_OpenArtsState,
		GuideStep_StartWork,
		GuideStep_OpenWardrobe,
		GuideStep_WearClothes,
		GuideStep_GoingOut,
		GuideStep_EntryScene,
		GuideStep_ArtsStateArrow,
		GuideStep_WorkArrow,
		GuideStep_OpenTalentArrow,
		GuideStep_ShowResetArrow,
		GuideStep_ShowConfirmWindowsArrow,
		GuideStep_SelectWage,
		GuideStep_OpenTrainingPage,
		GuideStep_SelectTraining,
		GUideStep_FinishMiniGame,
		GuideStep_OpenTitleView,
		GuideStep_WatchTitleDetail,
		GuideStep_ChangeTitleGroup,
		GuideStep_ExitArtistTitle,
		GuideStep_OpenExploreUI,
		GUideStep_ClickExplore,
		GuideStep_GetExploreReward,
		GuideStep_ExitExplore,
		GuideStep_OpenStrengthUI,
		GuideStep_SelectClothes,
		GuideStep_ClickStrength,
		GuideStep_ExitStrength,
		GuideStep_OpenGiftUI,
		GuideStep_SelectGift,
		GuideStep_GiveGift,
		GuideStep_ExitGift,
		GuideStep_OpenArena,
		GuideStep_ClickChallenge,
		GuideStep_BattlePlay,
		GuideStep_RankUp,
		GuideStep_CloseArena,
		GuideStep_FirstNotice,
		GuideStep_SelectNotice,
		GuideStep_FinishFirstNotice,
		GuideStep_BackToMainScene,
		GuideStep_RemoveGift,
		GuideStep_OpenItemUI,
		GuideStep_OpenFansUI,
		GuideStep_ExecuteFans,
		GuideStep_EntryClothesShop,
		GuideStep_OpenLoveDate,
		GuideStep_SelectDateTarget
	}

	/// <summary>
	/// Chooses which branch handles this instance in every method; set per object in the scene.
	/// </summary>
	public UserGuide_Trigger.GuideStep guideStep;

	/// <summary>
	/// Objects this step shows and hides, with a meaning per step by index. Steps that touch
	/// parameters[2] need at least three entries, and GuideStep_SelectDateTarget's click handlers
	/// index up to parameters[5], so they need six.
	/// </summary>
	public GameObject[] parameters;

	/// <summary>
	/// Used in three ways depending on the step: as another trigger that is re-evaluated with its
	/// arrow suppressed, as an object that is switched off, or as a holder of a UILabel whose
	/// number is read in ActiveAfterFinishStep.
	/// </summary>
	public GameObject prevTriggerObject;

	/// <summary>
	/// Compared against updateCount, which grows by 1/60 per frame, so the default 0.5 re-runs
	/// TrigUserGuide about every 30 Update calls whatever the real frame time is.
	/// </summary>
	public float updateFrequncy = 0.5f;

	/// <summary>
	/// When true, Update re-runs TrigUserGuide on the updateFrequncy timer; when false, it runs
	/// only from OnEnable and outside callers.
	/// </summary>
	public bool updateStatus;

	/// <summary>
	/// Arms the per-frame watch block in Update. TrigUserGuide sets it for steps that must react to
	/// a later change, and Update or the coroutine clears it once the change is seen.
	/// </summary>
	private bool holdUpdate;

	/// <summary>
	/// Frame-count accumulator for the updateStatus timer, reset to zero after each timed re-run.
	/// </summary>
	private float updateCount;

	/// <summary>
	/// Remembers that the first GuideStep_WearClothes click happened, so a later TrigUserGuide
	/// keeps parameters[1] showing instead of going back to parameters[0].
	/// </summary>
	private bool isClicked;

	private void Start()
	{
	}

	/// <summary>
	/// Re-evaluates on every activation, so a panel that is reopened shows the state that matches
	/// the current quest data.
	/// </summary>
	private void OnEnable()
	{
		this.TrigUserGuide(true);
	}

	private void Update()
	{
		if (this.updateStatus)
		{
			// A fixed increment per frame, so the interval is counted in frames, not seconds.
			this.updateCount += 0.0166666675f;
			if (this.updateCount >= this.updateFrequncy)
			{
				this.TrigUserGuide(true);
				// Resetting to zero drops any overshoot past the threshold, so the next run waits
				// a full interval again.
				this.updateCount = 0f;
			}
		}
		// Runs every frame while armed. Each check below matches only its own guideStep, so at
		// most one of them acts on a given instance.
		if (this.holdUpdate)
		{
			// Waits until the first arrow is hidden and no dialogue is running. holdUpdate is
			// cleared before the coroutine starts so it is started only once per arming; the
			// coroutine may set it again to retry.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_FirstQuest && !this.parameters[0].activeSelf && !SWDApplication.instance.dialogueSystem.isActiveDialogue)
			{
				this.holdUpdate = false;
				base.StartCoroutine(this.DetectOpenArtStateButton());
			}
			// Once wear slot 13 holds 13001, switches to parameters[2] and turns the GoingOut
			// button back on, which GuideStep_OpenWardrobe turned off, then stops watching.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WearClothes && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] == 13001)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(true);
				SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_GoingOut, true);
				this.holdUpdate = false;
			}
			// Does not clear holdUpdate, so the two objects keep swapping every frame as the
			// selection changes: parameters[1] when the selected work matches quest 102's first
			// wage entry, parameters[0] otherwise. TrigUserGuide decides whether the watch stays
			// armed.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectWage)
			{
				if (SWDApplication.instance.tempDataSystem.selectedWorkGUID == GameDataDB.QuestDB.GetData(102).WageEarnersGUID_Begin)
				{
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(true);
				}
				else
				{
					this.parameters[0].SetActive(true);
					this.parameters[1].SetActive(false);
				}
			}
			// Same swap as the wage check, compared against quest 103's first wage entry.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectTraining)
			{
				if (SWDApplication.instance.tempDataSystem.selectedWorkGUID == GameDataDB.QuestDB.GetData(103).WageEarnersGUID_Begin)
				{
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(true);
				}
				else
				{
					this.parameters[0].SetActive(true);
					this.parameters[1].SetActive(false);
				}
			}
			// The quest watches from here on look up the quest key first, so a missing quest never
			// throws. Each acts once on Accomplish and then disarms the watch.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ChangeTitleGroup && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(122) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[122].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
				this.holdUpdate = false;
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenExploreUI && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[116].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
				this.holdUpdate = false;
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitStrength && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(130) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[130].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(true);
				this.holdUpdate = false;
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitGift && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(118) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[118].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(true);
				this.holdUpdate = false;
			}
			// Hides the arrow and disarms once quest 99999 is accomplished.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExecuteFans && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(99999) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[99999].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(false);
				this.holdUpdate = false;
			}
			// Hides the arrow as soon as the date state reaches Present or Go.
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenLoveDate && (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present || SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Go))
			{
				this.parameters[0].SetActive(false);
				this.holdUpdate = false;
			}
		}
	}

	/// <summary>
	/// Delayed check after the first quest's dialogue ends; it needs Quest_ButtonEvent and
	/// UI_FunctionButtonEvent on the same GameObject.
	/// </summary>
	private IEnumerator DetectOpenArtStateButton()
	{
		yield return new WaitForSeconds(1f);
		// If parameters[1] is still hidden one second later, this code opens the panel itself by
		// firing both button handlers.
		if (!this.parameters[1].activeSelf)
		{
			this.holdUpdate = false;
			base.GetComponent<Quest_ButtonEvent>().ActiveOnClick(ENUM_QuestType.ENUM_QuestType_None);
			base.GetComponent<UI_FunctionButtonEvent>().ActiveOnClick();
			// Setting GB_ArtsState makes the GuideStep_FirstQuest branch of TrigUserGuide stop
			// arming holdUpdate, so this automatic open happens only once.
			SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_ArtsState, true);
		}
		else
		{
			// Re-arms the watch, so Update starts this coroutine again on a later frame and the
			// check repeats about once a second until parameters[1] is hidden.
			this.holdUpdate = true;
		}
		yield break;
	}

	/// <summary>
	/// Applies the current quest data to this step's objects. Passing false for enableArrow hides
	/// the main arrow in the branches that honour it even when it would be shown. Other triggers
	/// use that to suppress this one while their own arrow is up.
	/// </summary>
	public void TrigUserGuide(bool enableArrow)
	{
		if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_FirstQuest)
		{
			// Arms the Update watch only while quest 100 exists and the ArtsState button flag is
			// still off.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100) && !SWDApplication.instance.userGuideSystem.GetGameButtonStatus(UserGuideSystem.GBType.GB_ArtsState))
			{
				this.holdUpdate = true;
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenArtsState)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100))
			{
				// Per-role pref key with the digits 100 appended; its stored count makes the intro
				// below run at most once per role.
				string key = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.QuestGUID_.ToString()) + 100;
				// The first time through, this shows the arrow, starts dialogue 90010 in guide
				// mode, bumps the counter to 1 and marks quest 100 accomplished. Every later call
				// sees a count of 1 or more and hides the arrow.
				if (SWDApplication.instance.gsScript.LoadUserPrefInt(key) < 1)
				{
					this.parameters[0].SetActive(true);
					SWDApplication.instance.dialogueSystem.isInGuide = true;
					SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_None;
					SWDApplication.instance.dialogueSystem.StartDialogue(90010);
					SWDApplication.instance.gsScript.SaveUserPrefInt(key, SWDApplication.instance.gsScript.LoadUserPrefInt(key) + 1);
					JsonSlot_Quest.SetQuest(100, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_StartWork)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(101))
			{
				// Neither branch fires for a state other than InProgress or Accomplish, so the
				// objects keep whatever state they had.
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[101].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
				{
					this.parameters[0].SetActive(true);
					this.parameters[1].SetActive(false);
				}
				else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[101].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					// parameters[2] is shown only here; the InProgress branch leaves it as it was.
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(true);
					this.parameters[2].SetActive(true);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenWardrobe)
		{
			// While quest 104 exists and slot 13 does not yet hold 13001, shows the arrow and
			// disables the GoingOut button until the quest is accomplished. If quest 104 is
			// absent, nothing changes.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 13001)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[104].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_GoingOut, false);
				}
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] == 13001)
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WearClothes)
		{
			// Three-state display for the dressing step: parameters[0] before the first click,
			// parameters[1] after it, and parameters[2] once slot 13 holds 13001. Everything is
			// hidden unless quest 104 is in progress.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[104].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 13001)
					{
						if (this.isClicked)
						{
							this.parameters[0].SetActive(false);
							this.parameters[1].SetActive(true);
							this.parameters[2].SetActive(false);
						}
						else
						{
							this.parameters[0].SetActive(true);
							this.parameters[1].SetActive(false);
							this.parameters[2].SetActive(false);
						}
						// Arms the Update watch so the switch to parameters[2] happens as soon as
						// the item is worn.
						this.holdUpdate = true;
					}
					else
					{
						this.parameters[0].SetActive(false);
						this.parameters[1].SetActive(false);
						this.parameters[2].SetActive(true);
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(false);
					this.parameters[2].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_GoingOut)
		{
			// Quest keys are checked in the order 104, 116, 108, and the first one present picks
			// the guide. For example, a player holding both 116 and 108 gets UserGuide_8.
			ENUM_GuideGUID goingOutGuide = ENUM_GuideGUID.UserGuide_None;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
			{
				goingOutGuide = ENUM_GuideGUID.UserGuide_5;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
			{
				goingOutGuide = ENUM_GuideGUID.UserGuide_8;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(108))
			{
				goingOutGuide = ENUM_GuideGUID.UserGuide_17;
			}
			this.ShowStepArrow(goingOutGuide);
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_EntryScene)
		{
			// Quest 104 takes priority over 108. The arrow shows while the chosen quest exists and
			// is not accomplished.
			int sceneQuestGUID = 0;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
			{
				sceneQuestGUID = 104;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(108))
			{
				sceneQuestGUID = 108;
			}
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(sceneQuestGUID))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[sceneQuestGUID].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ArtsStateArrow)
		{
			// Picks the guide from the first present quest in the order 100, 114, 122.
			ENUM_GuideGUID artsStateGuide = ENUM_GuideGUID.UserGuide_None;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100))
			{
				artsStateGuide = ENUM_GuideGUID.UserGuide_1;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114))
			{
				artsStateGuide = ENUM_GuideGUID.UserGuide_6;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(122))
			{
				artsStateGuide = ENUM_GuideGUID.UserGuide_7;
			}
			this.ShowStepArrow(artsStateGuide);
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WorkArrow)
		{
			ENUM_GuideGUID workGuide = ENUM_GuideGUID.UserGuide_None;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(101))
			{
				workGuide = ENUM_GuideGUID.UserGuide_2;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(102))
			{
				workGuide = ENUM_GuideGUID.UserGuide_3;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(103))
			{
				workGuide = ENUM_GuideGUID.UserGuide_4;
			}
			else
			{
				// With none of 101–103 present but 105 present, this returns without touching the
				// arrow, leaving it as it was. Otherwise UserGuide_None is passed on.
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(105))
				{
					return;
				}
			}
			this.ShowStepArrow(workGuide);
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenTalentArrow)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[114].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (!enableArrow)
					{
						this.parameters[0].SetActive(false);
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ShowResetArrow || this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ShowConfirmWindowsArrow)
		{
			// Re-runs the linked trigger with enableArrow false first, so its arrow is hidden
			// before this step decides on its own, based on quest 114.
			if (this.prevTriggerObject != null)
			{
				UserGuide_Trigger prevTrigger = this.prevTriggerObject.GetComponent<UserGuide_Trigger>();
				if (prevTrigger != null)
				{
					prevTrigger.TrigUserGuide(false);
				}
			}
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[114].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (!enableArrow)
					{
						this.parameters[0].SetActive(false);
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenTrainingPage)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(103))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[103].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (!enableArrow)
					{
						this.parameters[0].SetActive(false);
					}
					// Hides the second object whenever the training quest is unfinished.
					this.parameters[1].SetActive(false);
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectWage)
		{
			// Cleared first so the Update swap runs only while quest 102 exists and is unfinished;
			// each call re-arms it under that condition.
			this.holdUpdate = false;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(102))
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[102].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (!enableArrow)
					{
						this.parameters[0].SetActive(false);
					}
					this.holdUpdate = true;
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectTraining)
		{
			this.holdUpdate = false;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(103))
			{
				// Whenever quest 103 exists, the linked object is switched off before this step's
				// arrow is evaluated.
				if (this.prevTriggerObject != null)
				{
					this.prevTriggerObject.SetActive(false);
				}
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[103].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (!enableArrow)
					{
						this.parameters[0].SetActive(false);
					}
					this.holdUpdate = true;
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GUideStep_FinishMiniGame)
		{
			// Quest 102 is preferred over 103. The object is only ever shown here, on Accomplish,
			// together with hiding the linked object; it is never hidden by this branch.
			int miniGameQuestGUID = 0;
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(102))
			{
				miniGameQuestGUID = 102;
			}
			else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(103))
			{
				miniGameQuestGUID = 103;
			}
			if (miniGameQuestGUID != 0)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[miniGameQuestGUID].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
				{
					this.parameters[0].SetActive(true);
					if (this.prevTriggerObject != null)
					{
						this.prevTriggerObject.SetActive(false);
					}
				}
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenTitleView || this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WatchTitleDetail)
		{
			// Both title steps follow the same guide quest and show the arrow while it is
			// unfinished.
			this.ShowStepArrow(ENUM_GuideGUID.UserGuide_7);
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ChangeTitleGroup)
		{
			// The switch to parameters[1] happens in Update once quest 122 is accomplished.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(122))
			{
				this.holdUpdate = true;
			}
		}
		else if (this.guideStep != UserGuide_Trigger.GuideStep.GuideStep_ExitArtistTitle)
		{
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenExploreUI)
			{
				// Acts only when this GameObject carries a Leisure_EntryScene for scene 201. On
				// other scenes the objects keep their current state.
				Leisure_EntryScene entryScene = base.gameObject.GetComponent<Leisure_EntryScene>();
				if (entryScene != null && entryScene.sceneGUID == 201)
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
					{
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[116].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
						{
							this.parameters[0].SetActive(true);
							this.parameters[1].SetActive(false);
							this.holdUpdate = true;
						}
						else
						{
							this.parameters[0].SetActive(false);
							this.parameters[1].SetActive(true);
						}
					}
					else
					{
						this.parameters[0].SetActive(false);
						this.parameters[1].SetActive(false);
					}
				}
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GUideStep_ClickExplore)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[116].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
					{
						// Shows the arrow only while the player is in scene 201. In other scenes
						// an unfinished quest leaves it as it was.
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID == 201)
						{
							this.parameters[0].SetActive(true);
						}
					}
					else
					{
						this.parameters[0].SetActive(false);
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_GetExploreReward)
			{
				this.ShowStepArrow(ENUM_GuideGUID.UserGuide_8);
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitExplore)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[116].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
					{
						this.parameters[0].SetActive(true);
					}
					else
					{
						this.parameters[0].SetActive(false);
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
				}
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenStrengthUI)
			{
				this.ShowStepArrow(ENUM_GuideGUID.UserGuide_9);
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectClothes)
			{
				this.ShowStepArrow(ENUM_GuideGUID.UserGuide_9);
			}
			else if (this.guideStep != UserGuide_Trigger.GuideStep.GuideStep_ClickStrength)
			{
				if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitStrength)
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(130))
					{
						this.holdUpdate = true;
					}
				}
				else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitGift)
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(118))
					{
						this.holdUpdate = true;
					}
				}
				else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenGiftUI)
				{
					// The gift arrow follows UserGuide_10 only in scene 104 and is hidden
					// elsewhere.
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID == 104)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_10);
					}
					else
					{
						this.parameters[0].SetActive(false);
					}
				}
				else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectGift)
				{
					this.ShowStepArrow(ENUM_GuideGUID.UserGuide_10);
				}
				else if (this.guideStep != UserGuide_Trigger.GuideStep.GuideStep_GiveGift)
				{
					if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenArena)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_11);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ClickChallenge)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_11);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_BattlePlay)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_11);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_RankUp)
					{
						// The last two arena steps show their object after the arena guide quest
						// is accomplished, not before.
						this.ShowStepArrowWhenAccomplish(ENUM_GuideGUID.UserGuide_11);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_CloseArena)
					{
						this.ShowStepArrowWhenAccomplish(ENUM_GuideGUID.UserGuide_11);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_FirstNotice)
					{
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(105))
						{
							if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count > 0)
							{
								// Each notice overwrites the result, so the last notice the
								// dictionary enumerates decides it. With notices A (total 0) then
								// B (total 3), the arrow ends hidden.
								foreach (KeyValuePair<int, S_NoticeData> notice in SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData)
								{
									if (notice.Value.iTotalCount == 0)
									{
										this.parameters[0].SetActive(true);
									}
									else
									{
										this.parameters[0].SetActive(false);
									}
								}
								// An accomplished quest 105 hides the arrow whatever the notices
								// say.
								if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[105].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
								{
									this.parameters[0].SetActive(false);
								}
							}
							else
							{
								this.parameters[0].SetActive(false);
							}
						}
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectNotice)
					{
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(105) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count > 0)
						{
							// Same last-notice-wins rule as the first notice step, but nothing is
							// hidden when the quest is missing or there are no notices.
							foreach (KeyValuePair<int, S_NoticeData> notice in SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData)
							{
								if (notice.Value.iTotalCount == 0)
								{
									this.parameters[0].SetActive(true);
								}
								else
								{
									this.parameters[0].SetActive(false);
								}
							}
						}
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_FinishFirstNotice)
					{
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(105) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count > 0)
						{
							// Only hides; any notice with a nonzero total switches the object off.
							foreach (KeyValuePair<int, S_NoticeData> notice in SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData)
							{
								if (notice.Value.iTotalCount != 0)
								{
									this.parameters[0].SetActive(false);
								}
							}
						}
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_BackToMainScene)
					{
						// Quest keys are checked in the order 104, 116, 108; the first present
						// decides, and the object shows once that quest is accomplished.
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
						{
							if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[104].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
							{
								this.parameters[0].SetActive(true);
							}
							else
							{
								this.parameters[0].SetActive(false);
							}
						}
						else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
						{
							if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[116].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
							{
								this.parameters[0].SetActive(true);
							}
							else
							{
								this.parameters[0].SetActive(false);
							}
						}
						else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(108))
						{
							if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[108].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
							{
								this.parameters[0].SetActive(true);
							}
							else
							{
								this.parameters[0].SetActive(false);
							}
						}
						else
						{
							this.parameters[0].SetActive(false);
						}
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenItemUI)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_13);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenFansUI)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_14);
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExecuteFans)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_14);
						// Arms the watch so Update hides the arrow when quest 99999 is
						// accomplished.
						this.holdUpdate = true;
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_EntryClothesShop)
					{
						if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(110))
						{
							if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[110].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
							{
								this.parameters[0].SetActive(true);
							}
							else
							{
								this.parameters[0].SetActive(false);
							}
						}
						else
						{
							this.parameters[0].SetActive(false);
						}
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenLoveDate)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_16);
						// Arms the watch so Update hides the arrow once the date reaches Present
						// or Go.
						this.holdUpdate = true;
					}
					else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectDateTarget)
					{
						this.ShowStepArrow(ENUM_GuideGUID.UserGuide_16);
						// Hidden again straight after ShowStepArrow when the date has already
						// started.
						if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present || SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Go)
						{
							this.parameters[0].SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Finishes a step after the player acts: hides its current object, shows the next, and for
	/// some steps marks the quest accomplished. The quest groups are separate if blocks, so each
	/// guideStep is tested in every group whose quest key is present.
	/// </summary>
	public void ActiveAfterFinishStep()
	{
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(122))
		{
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WatchTitleDetail)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
			}
			else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitArtistTitle)
			{
				this.parameters[0].SetActive(false);
			}
		}
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
		{
			if (this.guideStep == UserGuide_Trigger.GuideStep.GUideStep_ClickExplore)
			{
				this.parameters[0].SetActive(false);
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_GetExploreReward)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
				// Marks quest 116 accomplished, which the exploration steps and the Update watch
				// on quest 116 then read.
				JsonSlot_Quest.SetQuest(116, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
			}
		}
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(130))
		{
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectClothes)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ClickStrength)
			{
				this.parameters[0].SetActive(false);
				// Completing quest 130 here is what lets the GuideStep_ExitStrength watch in
				// Update show its object.
				JsonSlot_Quest.SetQuest(130, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitStrength)
			{
				// Hides every entry, whatever the array length.
				for (int i = 0; i < this.parameters.Length; i++)
				{
					this.parameters[i].SetActive(false);
				}
			}
		}
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(118))
		{
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_OpenGiftUI)
			{
				this.parameters[0].SetActive(false);
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectGift)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(true);
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_RemoveGift)
			{
				// For these two steps prevTriggerObject must be set and carry the UILabel whose
				// number is read.
				UILabel removeCountLabel = this.prevTriggerObject.GetComponent<UILabel>();
				if (removeCountLabel != null)
				{
					int removeCount = 0;
					// A label that does not parse leaves the count at 0, so no change happens.
					// Only a count of exactly 1 advances this step.
					int.TryParse(removeCountLabel.text, out removeCount);
					if (removeCount == 1)
					{
						this.parameters[0].SetActive(false);
						this.parameters[1].SetActive(true);
					}
				}
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_GiveGift)
			{
				UILabel giveCountLabel = this.prevTriggerObject.GetComponent<UILabel>();
				if (giveCountLabel != null)
				{
					int giveCount = 0;
					int.TryParse(giveCountLabel.text, out giveCount);
					// Any positive count, for example "2", advances and completes quest 118, which
					// the GuideStep_ExitGift watch then picks up.
					if (giveCount > 0)
					{
						this.parameters[0].SetActive(false);
						JsonSlot_Quest.SetQuest(118, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
					}
				}
			}
			if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_ExitGift)
			{
				for (int j = 0; j < this.parameters.Length; j++)
				{
					this.parameters[j].SetActive(false);
				}
			}
		}
		// Advances to parameters[1] if any notice has a total of 0.
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(105) && this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectNotice && SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count > 0)
		{
			foreach (KeyValuePair<int, S_NoticeData> notice in SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData)
			{
				if (notice.Value.iTotalCount == 0)
				{
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Uses the enum's integer value as the quest key and shows the arrow while that quest exists
	/// and is unfinished; it hides the arrow otherwise.
	/// </summary>
	private void ShowStepArrow(ENUM_GuideGUID guideGUID)
	{
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey((int)guideGUID))
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[(int)guideGUID].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(true);
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else
		{
			this.parameters[0].SetActive(false);
		}
	}

	/// <summary>
	/// The inverse of ShowStepArrow: it shows the object only once the quest is accomplished.
	/// </summary>
	private void ShowStepArrowWhenAccomplish(ENUM_GuideGUID guideGUID)
	{
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey((int)guideGUID))
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[(int)guideGUID].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
			{
				this.parameters[0].SetActive(true);
			}
			else
			{
				this.parameters[0].SetActive(false);
			}
		}
		else
		{
			this.parameters[0].SetActive(false);
		}
	}

	/// <summary>
	/// Click handler for the dressing and date steps. It only changes anything while the matching
	/// quest is in progress.
	/// </summary>
	public void NextStepOnClick()
	{
		if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_WearClothes)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[104].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 13001)
				{
					// Advances only from the exact state where parameters[0] alone is showing, so
					// repeated clicks do nothing more.
					if (this.parameters[0].activeSelf && !this.parameters[1].activeSelf && !this.parameters[2].activeSelf)
					{
						this.parameters[0].SetActive(false);
						this.parameters[1].SetActive(true);
						this.parameters[2].SetActive(false);
						this.holdUpdate = true;
						// isClicked makes later TrigUserGuide runs keep parameters[1], and
						// holdUpdate lets Update catch the item being worn.
						this.isClicked = true;
					}
				}
				else
				{
					this.parameters[0].SetActive(false);
					this.parameters[1].SetActive(false);
					this.parameters[2].SetActive(true);
				}
			}
		}
		else if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectDateTarget && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(135) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[135].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
		{
			// First date click: shows only parameters[1] of the six.
			this.parameters[0].SetActive(false);
			this.parameters[1].SetActive(true);
			this.parameters[2].SetActive(false);
			this.parameters[3].SetActive(false);
			this.parameters[4].SetActive(false);
			this.parameters[5].SetActive(false);
		}
	}

	/// <summary>
	/// Second date click: shows only parameters[2].
	/// </summary>
	public void NextStepOnClickTwo()
	{
		if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectDateTarget && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(135) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[135].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
		{
			this.parameters[0].SetActive(false);
			this.parameters[1].SetActive(false);
			this.parameters[2].SetActive(true);
			this.parameters[3].SetActive(false);
			this.parameters[4].SetActive(false);
			this.parameters[5].SetActive(false);
		}
	}

	/// <summary>
	/// Third date click: picks the object by date state and selected gift.
	/// </summary>
	public void NextStepOnClickThree()
	{
		if (this.guideStep == UserGuide_Trigger.GuideStep.GuideStep_SelectDateTarget && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(135) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[135].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
		{
			// parameters[3] shows before the date starts and parameters[4] shows for Present. For
			// Go, neither branch acts and the objects stay as they were.
			if (SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Present && SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Go)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(false);
				this.parameters[3].SetActive(true);
				this.parameters[4].SetActive(false);
				this.parameters[5].SetActive(false);
			}
			else if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(false);
				this.parameters[3].SetActive(false);
				this.parameters[4].SetActive(true);
				this.parameters[5].SetActive(false);
			}
			// A selected gift overrides the choice above, leaving only parameters[5] showing.
			if (SWDApplication.instance.loveDateSystem.selectGiftGUID > 0)
			{
				this.parameters[0].SetActive(false);
				this.parameters[1].SetActive(false);
				this.parameters[2].SetActive(false);
				this.parameters[3].SetActive(false);
				this.parameters[4].SetActive(false);
				this.parameters[5].SetActive(true);
			}
		}
	}
}
