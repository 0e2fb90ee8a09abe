/*
 * Drives the in-game UI of a bubble stage. It runs a 3-2-1-Go countdown from cloned label objects,
 * updates the score, time and step displays, plays sounds, and spawns score, break, line and move
 * effects. It also places bubble balls on fixed points, random spots or cloned camera paths. The
 * IGameStage given to SetGameStage is used by the item buttons, the rule-helper flow and the
 * fixed-point lookup, so it must be set before those run. Game end is chained through Invoke: the
 * finish banner after 0.5 s, the main UI fade at 4 s, then the finish callback once the fade
 * clip's length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStageUIManager : MonoBehaviour
{
	
	/// <summary>
	/// Picks which of the clips cached in Awake PlaySound(ESoundType) plays.
	/// </summary>
	public enum ESoundType
	{
		Break,
		Move,
		Select,
		Tip
	}
	
	
	private const int SEC_COLOR = 5;
	
	
	private const int TIMES_COLOR = 1;
	
	
	private const string BREAK_EFFECT_NAME = "BubbleBoom";
	
	
	private const float BALL_WIDTH = 110f;
	
	
	private const float BALL_HEIGHT = 110f;
	
	
	/// <summary>
	/// Colour of the seconds label while more than 5 whole seconds remain; m_SecUrgentColor is used
	/// at 5 or fewer.
	/// </summary>
	[SerializeField]
	private Color m_SecNormalColor;
	
	
	[SerializeField]
	private Color m_SecUrgentColor;
	
	
	private IGameStage m_GameSystem;
	
	
	[SerializeField]
	private UILabel[] uiLabPassScore;
	
	
	[SerializeField]
	private UILabel uiLabCurrScore;
	
	
	[SerializeField]
	private UISlider uiSld;
	
	
	[SerializeField]
	private UILabel uiLabCurrSec;
	
	
	[SerializeField]
	private UILabel uiLabSecText;
	
	
	[SerializeField]
	private Transform[] readyTrans;
	
	
	/// <summary>
	/// Filled lazily by GetRandomFixedTrans from the descendants of the stage's fixed-transform
	/// parent, without the parent itself; m_FTs is the shrinking pool that draws are taken from.
	/// </summary>
	private Transform[] m_FixedTrans;
	
	
	private List<Transform> m_FTs;
	
	
	/// <summary>
	/// Filled lazily by GetRandomCamPath; m_CPs is the no-repeat pool drawn from it and refilled
	/// when empty.
	/// </summary>
	private CameraPathBezierAnimator[] m_CamPaths;
	
	
	private List<CameraPathBezierAnimator> m_CPs;
	
	
	/// <summary>
	/// Every cloned path animator made by SetCameraPath is added here so CamPathPause and
	/// CamPathPlay reach all of them; this class never clears it.
	/// </summary>
	private List<CameraPathBezierAnimator> m_ExePaths;
	
	
	[SerializeField]
	private GameObject countdownPrefab;
	
	
	[SerializeField]
	private GameObject simplifiedGo;
	
	
	[SerializeField]
	private GameObject breakPrefab;
	
	
	/// <summary>
	/// Set by SetUIPanelCenter; SetRandomPosition does nothing until it is set.
	/// </summary>
	private UIPanel uiPnlCenter;
	
	
	[SerializeField]
	private GameObject gameFinishGO;
	
	
	[SerializeField]
	private GameObject mainUIControlGO;
	
	
	[SerializeField]
	private Transform m_PlayZone;
	
	
	[SerializeField]
	private GameObject effectBaseGO;
	
	
	[SerializeField]
	private GameObject[] abilityGOs;
	
	
	[SerializeField]
	private UISprite uiSprWorkBG;
	
	
	[SerializeField]
	private Transform columnPosition;
	
	
	private GameObject m_BreakEffect;
	
	
	private AudioClip m_BreakClip;
	
	
	private AudioClip m_SelectClip;
	
	
	private AudioClip m_MoveClip;
	
	
	private AudioClip m_TipClip;
	
	
	[SerializeField]
	private UILabel uiLabTipMessage;
	
	
	/// <summary>
	/// Seconds PlayTipMessage takes to fade a tip out.
	/// </summary>
	private float m_TipMessageTime = 3f;
	
	
	/// <summary>
	/// Start callback kept across the countdown steps and the rule-helper round trip.
	/// </summary>
	private IGameStage.OnGameStart m_OnCountdown;
	
	
	private GameObject m_CountdownGO;
	
	
	[SerializeField]
	private UISprite uiSprPictureInfor;
	
	
	[SerializeField]
	private GameObject m_FinishedMask;
	
	
	/// <summary>
	/// Each SetBall gives its ball this depth and then lowers it by 2, so the first ball gets 5000,
	/// the next 4998, and so on.
	/// </summary>
	private int m_CurrDepth = 5000;
	
	
	[SerializeField]
	private DreamBubbleBreak m_LineCombo;
	
	
	[SerializeField]
	private GameObject[] m_LinePrefabs;
	
	
	[SerializeField]
	private Friend_SetFriendFace friendFace;
	
	
	/// <summary>
	/// Value shown by the next countdown label: 3, 2, 1, then 0 for "Go". It reaches -1 after the
	/// Go label, which ends the countdown.
	/// </summary>
	private int m_CountdownSecond = 3;
	
	
	[SerializeField]
	private GameObject m_VirtualTouchGO;
	
	
	/// <summary>
	/// Stays true until a non-first ReadyCountdown call. While it is true, closing the rule helper
	/// starts the countdown.
	/// </summary>
	private bool m_IsInit = true;
	
	
	/// <summary>
	/// Last whole second written to the label; SetCurrSec rewrites the label and runs TipEffect
	/// only when this changes.
	/// </summary>
	private int m_CurrShowSec;
	
	
	private string m_LimitShowText;
	
	
	private IGameStage.OnGameStart m_OnGameFinished;
	
	
	[SerializeField]
	private UISprite m_BG_Flash_P;
	
	
	[SerializeField]
	private UISprite m_BG_Flash_N;
	
	
	[SerializeField]
	private UISlider[] m_UISldTimeBar;
	
	
	[SerializeField]
	private GameStepBar m_StepBar;
	
	
	[SerializeField]
	private GameObject m_TimeFlicker;
	
	
	[SerializeField]
	private GameEffectControl[] effectPrefabs;
	
	
	/// <summary>
	/// Full duration for the time bar; only replaced when SetCurrSec gets a non-zero maxSec.
	/// </summary>
	private float m_MaxSec;
	
	
	private int m_RuleGuid;
	
	
	/// <summary>
	/// Recently returned fixed transforms, at most m_FoolproofCount of them, which
	/// GetRandomFixedTrans tries not to return again.
	/// </summary>
	private Queue<Transform> m_Foolproofs;
	
	
	private int m_FoolproofCount;
	
	
	[SerializeField]
	private Transform m_EffectTargetPosition;
	
	
	/// <summary>
	/// Move effect currently playing; a new one from CreateEffectBallMove stops it first.
	/// </summary>
	private GameEffectControl m_CurrEffectCont;
	
	
	[SerializeField]
	private AudioClip[] m_AllBGMs;
	
	/// <summary>
	/// Set by Pause and Resume; every button handler except the rule-close ones returns early while
	/// it is true.
	/// </summary>
	public bool isPause
	{
		get;
		set;
	}
	
	/// <summary>
	/// While true, OnClickQuit does nothing, so the rule helper cannot be opened.
	/// </summary>
	public bool isTimeOut
	{
		get;
		set;
	}
	
	public GameObject virtualTouchGO
	{
		get
		{
			return m_VirtualTouchGO;
		}
	}
	
	/// <summary>
	/// Disabling the tweens on the current countdown label freezes it mid-animation; Resume
	/// re-enables them.
	/// </summary>
	public void Pause()
	{
		isPause = true;
		if (m_CountdownGO != null)
		{
			m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
			m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
		}
	}
	
	public void Resume()
	{
		isPause = false;
		if (m_CountdownGO != null)
		{
			m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = true;
			m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = true;
		}
	}
	
	/// <summary>
	/// On the first call the callback is only stored and the rule helper opens instead. Closing it
	/// calls back here with isFirst false while m_IsInit is still true. The non-first path clears
	/// m_IsInit, so later helper closes no longer restart the countdown.
	/// </summary>
	public void ReadyCountdown(IGameStage.OnGameStart onStart, bool isFirst)
	{
		m_OnCountdown = onStart;
		if (isFirst)
		{
			OnClickQuit();
			return;
		}
		m_IsInit = false;
		Countdown(m_OnCountdown);
	}
	
	/// <summary>
	/// Clones the hidden countdown prefab under the same parent and shows m_CountdownSecond. At 0
	/// it shows "Go!" in English, or an empty label plus simplifiedGo in Simplified Chinese. Other
	/// languages keep the prefab's own text.
	/// </summary>
	private void Countdown(IGameStage.OnGameStart onStart)
	{
		m_OnCountdown = onStart;
		m_CountdownGO = (UnityEngine.Object.Instantiate(countdownPrefab) as GameObject);
		m_CountdownGO.transform.parent = countdownPrefab.transform.parent;
		m_CountdownGO.transform.localPosition = countdownPrefab.transform.localPosition;
		m_CountdownGO.transform.localScale = Vector3.one;
		m_CountdownGO.SetActive(true);
		UILabel component = m_CountdownGO.GetComponent<UILabel>();
		if (m_CountdownSecond > 0)
		{
			component.text = m_CountdownSecond.ToString();
		}
		else if (SWDApplication.instance.language == LanguageType.English)
		{
			component.text = "Go!";
		}
		else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
		{
			component.text = string.Empty;
			simplifiedGo.SetActive(true);
		}
		// Decremented after display, so the four labels shown are 3, 2, 1 and Go, leaving the
		// counter at -1.
		m_CountdownSecond -= 1;
	}
	
	/// <summary>
	/// Each call destroys the current label and either clones the next one or, once the counter is
	/// below zero, fires the start callback and hides simplifiedGo. Trace: after the Go label the
	/// counter is -1, so this call ends the countdown.
	/// </summary>
	public void OnCountdownFinished()
	{
		UnityEngine.Object.Destroy(m_CountdownGO);
		if (m_CountdownSecond < 0)
		{
			if (m_OnCountdown != null)
			{
				m_OnCountdown();
			}
			simplifiedGo.SetActive(false);
		}
		else
		{
			Countdown(m_OnCountdown);
		}
	}
	
	/// <summary>
	/// Only stores the callback; the banner and the fade run later through Invoke by method name,
	/// so those private method names must not change.
	/// </summary>
	public void GameFinished(IGameStage.OnGameStart onFinished)
	{
		m_OnGameFinished = onFinished;
		base.Invoke("ShoeGameFinished", 0.5f);
		base.Invoke("MainUIFadeOut", 4f);
	}
	
	private void ShoeGameFinished()
	{
		if (gameFinishGO != null)
		{
			gameFinishGO.SetActive(true);
		}
	}
	
	/// <summary>
	/// Plays the second entry of the main UI's Animation component, in enumeration order, and waits
	/// that clip's length before PlayScore. With no Animation or fewer than two states the delay
	/// stays 0, so the score callback follows at once.
	/// </summary>
	private void MainUIFadeOut()
	{
		float fadeSeconds = 0f;
		if (mainUIControlGO != null)
		{
			Animation component = mainUIControlGO.GetComponent<Animation>();
			if (component != null)
			{
				int clipIndex = 0;
				// Enumerating an Animation yields its AnimationState objects, hence the cast
				// below.
				foreach (object obj in component)
				{
					if (clipIndex == 1)
					{
						AnimationState animationState = (AnimationState)obj;
						if (animationState != null)
						{
							fadeSeconds = animationState.length;
							component.Play(animationState.name);
						}
					}
					clipIndex++;
				}
			}
		}
		base.Invoke("PlayScore", fadeSeconds);
	}
	
	private void PlayScore()
	{
		if (m_OnGameFinished != null)
		{
			m_OnGameFinished();
		}
	}
	
	/// <summary>
	/// Clones breakPrefab at a world position and hands the score and multiplier to its
	/// DreamBubbleBreak; the clone's lifetime is left to that component.
	/// </summary>
	public void CreateScoreEffect(Vector3 pos, int score, int times, bool alwaysShow = false)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(breakPrefab) as GameObject;
		gameObject.transform.parent = breakPrefab.transform.parent;
		gameObject.transform.position = pos;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		DreamBubbleBreak component = gameObject.GetComponent<DreamBubbleBreak>();
		if (component != null)
		{
			component.SetDamage(score, times, alwaysShow);
		}
	}
	
	/// <summary>
	/// Same as the overload above, but placed at the object named "Background_PlayZone", which
	/// GameObject.Find looks up by name on every call.
	/// </summary>
	public void CreateScoreEffect(int score, int times, bool alwaysShow = false)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(breakPrefab) as GameObject;
		gameObject.transform.parent = breakPrefab.transform.parent;
		gameObject.transform.position = GameObject.Find("Background_PlayZone").transform.position;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		DreamBubbleBreak component = gameObject.GetComponent<DreamBubbleBreak>();
		if (component != null)
		{
			component.SetDamage(score, times, alwaysShow);
		}
	}
	
	/// <summary>
	/// A value outside the four cases leaves clip null, and that null is passed to the sound
	/// setting as is.
	/// </summary>
	public void PlaySound(GameStageUIManager.ESoundType soundType)
	{
		AudioClip clip = null;
		switch (soundType)
		{
		case GameStageUIManager.ESoundType.Break:
			clip = m_BreakClip;
			break;
		case GameStageUIManager.ESoundType.Move:
			clip = m_MoveClip;
			break;
		case GameStageUIManager.ESoundType.Select:
			clip = m_SelectClip;
			break;
		case GameStageUIManager.ESoundType.Tip:
			clip = m_TipClip;
			break;
		}
		SWDApplication.instance.soundSetting.PlayEffectSound(clip, 1f);
	}
	
	public void PlaySound(AudioClip clip)
	{
		SWDApplication.instance.soundSetting.PlayEffectSound(clip, 1f);
	}
	
	/// <summary>
	/// Loads clips and turns the "BubbleBoom" effect into a pooled template. The template is parked
	/// at (500, 500, 0) and stripped of SM_destroyThisTimed. Its RenderQueueModifier is pointed at
	/// effectBaseGO's widget, and it gets a recycle component, so CreateBreakEffect can take copies
	/// from the pool by that name.
	/// </summary>
	private void Awake()
	{
		m_BreakEffect = ResourceManager.Instance.GetEffect("BubbleBoom");
		m_BreakClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
		m_SelectClip = ResourceManager.Instance.GetSound("Game_BubbleSelect");
		m_MoveClip = ResourceManager.Instance.GetSound("Game_BubbleMove");
		m_TipClip = ResourceManager.Instance.GetSound("Game_BubbleMove");
		if (null != m_BreakEffect)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_BreakEffect) as GameObject;
			gameObject.transform.position = new Vector3(500f, 500f, 0f);
			SM_destroyThisTimed component = gameObject.GetComponent<SM_destroyThisTimed>();
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
			RenderQueueModifier componentInChildren = gameObject.GetComponentInChildren<RenderQueueModifier>();
			UIWidget targetWidget = effectBaseGO.GetComponent<UIWidget>();
			componentInChildren.m_target = targetWidget;
			gameObject.AddComponent<ObjPoolRecycle_Partical>();
			ObjectPool.NewObjectPool("BubbleBoom", gameObject, 8, 20);
		}
	}
	
	/// <summary>
	/// Collects "GameMusic001", "GameMusic002" and so on (i = 10 gives "GameMusic0010"), stopping
	/// at the first missing clip or after i = 19. It then loops one at random; Random.Range with
	/// ints excludes the upper bound, so any collected index can be chosen.
	/// </summary>
	private void Start()
	{
		List<AudioClip> list = new List<AudioClip>();
		for (int i = 1; i < 20; i++)
		{
			AudioClip sound = ResourceManager.Instance.GetSound("GameMusic00" + i);
			if (sound == null)
			{
				break;
			}
			list.Add(sound);
		}
		if (list.Count > 0)
		{
			SWDApplication.instance.soundSetting.SetSoundAndPlay(list[UnityEngine.Random.Range(0, list.Count)], true);
		}
	}
	
	public void SetGameStage(IGameStage system)
	{
		m_GameSystem = system;
	}
	
	/// <summary>
	/// A null panel is ignored; otherwise it is reparented to the play zone and centred at its
	/// origin.
	/// </summary>
	public void SetUIPanelCenter(UIPanel uiPnl)
	{
		if (uiPnl == null)
		{
			return;
		}
		uiPnlCenter = uiPnl;
		uiPnl.transform.parent = m_PlayZone;
		uiPnl.transform.localPosition = Vector3.zero;
	}
	
	public void OnClickHammer()
	{
		if (isPause)
		{
			return;
		}
	}
	
	public void OnClickFreeze()
	{
		if (isPause)
		{
			return;
		}
	}
	
	public void OnClickGoldfinger()
	{
		if (isPause)
		{
			return;
		}
	}
	
	/// <summary>
	/// The three item buttons map to item indexes 0, 1 and 2 on the game stage.
	/// </summary>
	public void OnClickUseItem_1()
	{
		if (isPause)
		{
			return;
		}
		if (null != m_GameSystem)
		{
			m_GameSystem.OnUseItem(0);
		}
	}
	
	public void OnClickUseItem_2()
	{
		if (isPause)
		{
			return;
		}
		if (null != m_GameSystem)
		{
			m_GameSystem.OnUseItem(1);
		}
	}
	
	public void OnClickUseItem_3()
	{
		if (isPause)
		{
			return;
		}
		if (null != m_GameSystem)
		{
			m_GameSystem.OnUseItem(2);
		}
	}
	
	/// <summary>
	/// Fires the finish callback at once, without the banner and fade sequence that GameFinished
	/// schedules.
	/// </summary>
	public void OnClickFinishedGame()
	{
		if (m_OnGameFinished != null)
		{
			m_OnGameFinished();
		}
	}
	
	/// <summary>
	/// Opens the rule helper for the id given to SetRule and pauses the game stage; OnRuleClose
	/// later resumes it.
	/// </summary>
	public void OnClickQuit()
	{
		if (isPause)
		{
			return;
		}
		if (isTimeOut)
		{
			return;
		}
		HelperManager.OpenHelper(m_RuleGuid, new Action<bool, bool>(OnRuleClose), null);
		m_GameSystem.Pause();
	}
	
	/// <summary>
	/// The cancel, decide and rule-close handlers all do the same thing: resume the stage and,
	/// before the first countdown has begun, start it.
	/// </summary>
	public void OnClickQuitCancel()
	{
		m_GameSystem.Resume();
		if (m_IsInit)
		{
			ReadyCountdown(m_OnCountdown, false);
		}
	}
	
	private void OnRuleClose(bool isExecute, bool isCost)
	{
		m_GameSystem.Resume();
		if (m_IsInit)
		{
			ReadyCountdown(m_OnCountdown, false);
		}
	}
	
	public void OnClickQuitDecide()
	{
		m_GameSystem.Resume();
		if (m_IsInit)
		{
			ReadyCountdown(m_OnCountdown, false);
		}
	}
	
	public void OnClickStartGame()
	{
	}
	
	/// <summary>
	/// Writes one score per label. Labels past the end of the array are blanked and extra scores
	/// are ignored. For example, two scores and three labels leave the third label empty.
	/// </summary>
	public void SetPassScore(int[] score)
	{
		if (uiLabPassScore == null)
		{
			return;
		}
		if (score == null)
		{
			return;
		}
		for (int i = 0; i < uiLabPassScore.Length; i++)
		{
			if (null != uiLabPassScore[i])
			{
				if (i < score.Length)
				{
					uiLabPassScore[i].text = score[i].ToString();
				}
				else
				{
					uiLabPassScore[i].text = string.Empty;
				}
			}
		}
	}
	
	public void SetCurrScore(int score)
	{
		if (null != uiLabCurrScore)
		{
			uiLabCurrScore.text = score.ToString();
		}
	}
	
	public void SetCurrScorePercent(float percent)
	{
		percent = Mathf.Clamp01(percent);
		if (null != uiSld)
		{
			uiSld.value = percent;
		}
	}
	
	/// <summary>
	/// A positive maxTimes only sets the bar's maximum and leaves the current step unchanged.
	/// Otherwise the step is set, with the flag true when one or no steps remain.
	/// </summary>
	public void SetCurrTimes(int times, int maxTimes = 0)
	{
		if (null != m_StepBar)
		{
			if (!m_StepBar.gameObject.activeSelf)
			{
				m_StepBar.gameObject.SetActive(true);
			}
			if (maxTimes > 0)
			{
				m_StepBar.SetMaxStep(maxTimes);
			}
			else
			{
				m_StepBar.SetStep(times, times <= 1);
			}
		}
	}
	
	/// <summary>
	/// Trace: sec 4.2 with max 30 gives a bar value of 0.14, turns on the flicker, and rounds up to
	/// 5 whole seconds. That is 5 or fewer, so the label turns urgent colour and TipEffect runs.
	/// Because of the early return this happens once per whole second, not every frame.
	/// </summary>
	public void SetCurrSec(float sec, float maxSec = 0f)
	{
		TimeBarActive(true);
		if (!Mathf.Approximately(maxSec, 0f))
		{
			m_MaxSec = maxSec;
		}
		float progress = sec / m_MaxSec;
		progress = Mathf.Clamp01(progress);
		SetTimeBarValue(progress);
		if (sec <= 5f && null != m_TimeFlicker)
		{
			m_TimeFlicker.SetActive(true);
		}
		int wholeSec = Mathf.CeilToInt(sec);
		wholeSec = Mathf.Max(wholeSec, 0);
		if (m_CurrShowSec == wholeSec)
		{
			return;
		}
		m_CurrShowSec = wholeSec;
		// The hex colour code prefix and the closing "[-]" form an NGUI colour tag around the
		// number.
		string arg = (m_CurrShowSec <= 5) ? SWDApplication.ConvertColorToHexCode(m_SecUrgentColor) : SWDApplication.ConvertColorToHexCode(m_SecNormalColor);
		if (null != uiLabCurrSec)
		{
			uiLabCurrSec.text = arg + m_CurrShowSec.ToString() + "[-]";
		}
		if (m_CurrShowSec <= 5)
		{
			// Started on SWDApplication's instance, so the coroutine runs on that object rather
			// than this one.
			SWDApplication.instance.StartCoroutine(TipEffect());
		}
	}
	
	private void TimeBarActive(bool active)
	{
		if (m_UISldTimeBar == null)
		{
			return;
		}
		for (int i = 0; i < m_UISldTimeBar.Length; i++)
		{
			if (!(null == m_UISldTimeBar[i]))
			{
				if (m_UISldTimeBar[i].gameObject.activeSelf != active)
				{
					m_UISldTimeBar[i].gameObject.SetActive(active);
				}
			}
		}
	}
	
	private void SetTimeBarValue(float value)
	{
		if (m_UISldTimeBar == null)
		{
			return;
		}
		for (int i = 0; i < m_UISldTimeBar.Length; i++)
		{
			if (!(null == m_UISldTimeBar[i]))
			{
				m_UISldTimeBar[i].value = value;
			}
		}
	}
	
	/// <summary>
	/// Grows the seconds label to 1.75 times its size and back, each half taking about 0.2 s at a
	/// rate of 5 per second. Lerp clamps t, so any overshoot holds at the ends, and the last line
	/// restores the exact starting scale.
	/// </summary>
	private IEnumerator TipEffect()
	{
		if (null == uiLabCurrSec)
		{
			yield break;
		}
		PlaySound(GameStageUIManager.ESoundType.Tip);
		Vector3 init = uiLabCurrSec.transform.localScale;
		Vector3 dest = uiLabCurrSec.transform.localScale * 1.75f;
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime * 5f;
			uiLabCurrSec.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		while (t > 0f)
		{
			t -= Time.deltaTime * 5f;
			uiLabCurrSec.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		uiLabCurrSec.transform.localScale = init;
		yield break;
	}
	
	private void SetSetText(string str)
	{
		if (null != uiLabSecText)
		{
			uiLabSecText.text = str;
		}
	}
	
	/// <summary>
	/// Parents ball i to ready slot i at unit scale. Null kinds, balls or slots are skipped, and
	/// the loop stops once the kinds outnumber the slots.
	/// </summary>
	public void SetReadyPosition(DreamBubbleKind[] kinds)
	{
		if (kinds == null)
		{
			return;
		}
		if (readyTrans == null)
		{
			return;
		}
		for (int i = 0; i < kinds.Length; i++)
		{
			if (i > readyTrans.Length - 1)
			{
				return;
			}
			if (!(null == kinds[i]))
			{
				if (!(null == kinds[i].Ball))
				{
					if (!(null == readyTrans[i]))
					{
						kinds[i].Ball.transform.parent = readyTrans[i];
						kinds[i].Ball.transform.position = readyTrans[i].position;
						kinds[i].Ball.transform.localScale = Vector3.one;
					}
				}
			}
		}
	}
	
	public void SetRule(int ruleGUID)
	{
		m_RuleGuid = ruleGUID;
	}
	
	/// <summary>
	/// Fills at most the first two ability objects. Each one needs at least two child labels, the
	/// first for the name and the second for the value; an object with fewer labels is hidden.
	/// </summary>
	public void SetAbilityUI(string[] strs, int[] values)
	{
		if (strs == null || values == null || abilityGOs == null)
		{
			return;
		}
		if (strs.Length == 0 || values.Length == 0 || abilityGOs.Length == 0)
		{
			return;
		}
		for (int i = 0; i < 2; i++)
		{
			if (i < strs.Length && i < values.Length && i < abilityGOs.Length)
			{
				abilityGOs[i].SetActive(true);
				UILabel[] componentsInChildren = abilityGOs[i].GetComponentsInChildren<UILabel>();
				if (componentsInChildren != null && componentsInChildren.Length >= 2)
				{
					componentsInChildren[0].text = strs[i];
					componentsInChildren[1].text = values[i].ToString();
				}
				else
				{
					abilityGOs[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Of the arguments, only sprName and uiAt are used here; the atlas is kept when uiAt is null.
	/// </summary>
	public void SetAvatarInfor(string workName, string actName, string idleName, string sprName, UIAtlas uiAt = null)
	{
		if (uiSprWorkBG != null)
		{
			if (uiAt != null)
			{
				uiSprWorkBG.atlas = uiAt;
			}
			uiSprWorkBG.spriteName = sprName;
		}
	}
	
	public void SetAvatarActive(string actName)
	{
	}
	
	public void SetPictureInfor(string sprName, UIAtlas uiAt)
	{
		if (null != uiSprPictureInfor)
		{
			uiSprPictureInfor.atlas = uiAt;
			uiSprPictureInfor.spriteName = sprName;
		}
	}
	
	public void TimeOutMaskSwitch(bool sw)
	{
		if (null != m_FinishedMask)
		{
			m_FinishedMask.SetActive(sw);
		}
	}
	
	public void CamPathPause()
	{
		if (m_ExePaths == null)
		{
			return;
		}
		for (int i = 0; i < m_ExePaths.Count; i++)
		{
			if (null != m_ExePaths[i])
			{
				m_ExePaths[i].Pause();
			}
		}
	}
	
	public void CamPathPlay()
	{
		if (m_ExePaths == null)
		{
			return;
		}
		for (int i = 0; i < m_ExePaths.Count; i++)
		{
			if (null != m_ExePaths[i])
			{
				m_ExePaths[i].Play();
			}
		}
	}
	
	public void CreateBreakEffect(Vector3 pos)
	{
		GameObject @object = ObjectPool.GetObject("BubbleBoom", true);
		if (@object != null)
		{
			@object.transform.position = pos;
		}
	}
	
	/// <summary>
	/// Chooses a prefab by direction. Equal x within 0.1 uses index 2 and equal y uses 0. When both
	/// differences share a sign, index 1 is used: (1,1) to (0,0) gives dx 1, dy 1. Mixed signs use
	/// 3: (0,1) to (1,0) gives dx -1, dy 1. The clone sits at the midpoint.
	/// </summary>
	public GameObject CreateLineEffect(Vector3 pos_1, Vector3 pos_2)
	{
		GameObject linePrefab = null;
		if (Mathf.Abs(pos_1.x - pos_2.x) < 0.1f)
		{
			linePrefab = m_LinePrefabs[2];
		}
		else if (Mathf.Abs(pos_1.y - pos_2.y) < 0.1f)
		{
			linePrefab = m_LinePrefabs[0];
		}
		else if (pos_1.x - pos_2.x > 0.1f && pos_1.y - pos_2.y > 0.1f)
		{
			linePrefab = m_LinePrefabs[1];
		}
		else if (pos_1.x - pos_2.x < 0.1f && pos_1.y - pos_2.y < 0.1f)
		{
			linePrefab = m_LinePrefabs[1];
		}
		else
		{
			linePrefab = m_LinePrefabs[3];
		}
		GameObject line = UnityEngine.Object.Instantiate(linePrefab) as GameObject;
		line.transform.parent = linePrefab.transform.parent;
		line.transform.localScale = Vector3.one;
		line.transform.position = (pos_1 + pos_2) * 0.5f;
		line.SetActive(true);
		return line;
	}
	
	/// <summary>
	/// Each clone's RenderQueueModifier is pointed at effectBaseGO's widget, as the pooled break
	/// effect is in Awake.
	/// </summary>
	public void CreateEffect(GameObject effectPrefab, Vector3 pos)
	{
		if (effectPrefab == null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
		RenderQueueModifier componentInChildren = gameObject.GetComponentInChildren<RenderQueueModifier>();
		UIWidget component = effectBaseGO.GetComponent<UIWidget>();
		componentInChildren.m_target = component;
		gameObject.transform.position = pos;
	}
	
	/// <summary>
	/// A null kind or ball only logs a warning. Otherwise the ball gets the next depth and is
	/// placed by its path type; a type outside the three cases gets the depth but is not placed.
	/// </summary>
	public void SetBall(DreamBubbleKind kind, bool isRunning, EGameStageType stageType)
	{
		if (kind == null)
		{
			SWDApplication.UniWarningDebug("泡泡球空值!");
			return;
		}
		if (kind.Ball == null)
		{
			SWDApplication.UniWarningDebug("泡泡球空值!");
			return;
		}
		kind.Ball.SetDepth(m_CurrDepth);
		m_CurrDepth -= 2;
		switch (kind.PathType)
		{
		case EDreamBubblePathType.Transfrom:
			SetFixedPosition(kind, stageType);
			break;
		case EDreamBubblePathType.CameraPath:
			SetCameraPath(kind, isRunning, stageType);
			break;
		case EDreamBubblePathType.RandomPosition:
			SetRandomPosition(kind, stageType);
			break;
		}
	}
	
	/// <summary>
	/// A fixed transform is drawn only as a gate; it also uses up one pool entry, and the ball is
	/// then placed at random inside the centre panel. For a DreamBubbleSystem 5 cells wide, the
	/// spread is 110 * 4 = 440, so x falls in [-220, 220]. Other stages use the panel view size
	/// minus 110.
	/// </summary>
	private void SetRandomPosition(DreamBubbleKind kind, EGameStageType stageType)
	{
		if (kind == null)
		{
			return;
		}
		if (kind.Ball == null)
		{
			return;
		}
		if (uiPnlCenter == null)
		{
			return;
		}
		Transform randomFixedTrans = GetRandomFixedTrans();
		if (randomFixedTrans != null)
		{
			kind.Ball.transform.parent = uiPnlCenter.transform;
			kind.Ball.transform.localScale = Vector3.one;
			kind.Ball.SetStageType(stageType);
			float spreadWidth = 0f;
			float spreadHeight = 0f;
			DreamBubbleSystem dreamBubbleSystem = m_GameSystem as DreamBubbleSystem;
			if (dreamBubbleSystem != null)
			{
				spreadWidth = 110f * (float)(dreamBubbleSystem.GetWidth() - 1);
				spreadHeight = 110f * (float)(dreamBubbleSystem.GetHeight() - 1);
			}
			else
			{
				spreadWidth = uiPnlCenter.GetViewSize().x - 110f;
				spreadHeight = uiPnlCenter.GetViewSize().y - 110f;
			}
			kind.Ball.transform.localPosition = new Vector3(UnityEngine.Random.Range(-spreadWidth * 0.5f, spreadWidth * 0.5f), UnityEngine.Random.Range(-spreadHeight * 0.5f, spreadHeight * 0.5f), kind.Ball.transform.localPosition.z);
			// Deactivating and reactivating the ball runs its OnDisable and OnEnable, so it starts
			// fresh at the new spot.
			kind.Ball.gameObject.SetActive(false);
			kind.Ball.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// A ball with its own PositionTrans is only moved to that world position, without reparenting
	/// or SetStageType. Otherwise it is parented to a randomly drawn fixed point.
	/// </summary>
	private void SetFixedPosition(DreamBubbleKind kind, EGameStageType stageType)
	{
		if (kind == null)
		{
			return;
		}
		if (kind.Ball == null)
		{
			return;
		}
		if (kind.PositionTrans != null)
		{
			kind.Ball.transform.position = kind.PositionTrans.position;
			return;
		}
		Transform randomFixedTrans = GetRandomFixedTrans();
		if (randomFixedTrans != null)
		{
			kind.Ball.transform.parent = randomFixedTrans;
			kind.Ball.transform.localScale = Vector3.one;
			kind.Ball.transform.position = randomFixedTrans.position;
			kind.Ball.SetStageType(stageType);
			kind.Ball.gameObject.SetActive(false);
			kind.Ball.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Clones the ball's own path, or a random shared one, so each ball animates its own copy. The
	/// copy's pathTime is set to the ball's currPeriod, the ball rides on its animationTarget, and
	/// the copy is recorded in m_ExePaths. It plays at once only if isRunning.
	/// </summary>
	private void SetCameraPath(DreamBubbleKind kind, bool isRunning, EGameStageType stageType)
	{
		if (kind == null)
		{
			SWDApplication.UniErrorDebug("ERROR:泡泡球空值!");
			return;
		}
		if (kind.Ball == null)
		{
			SWDApplication.UniErrorDebug("ERROR:泡泡球空值!");
			return;
		}
		CameraPathBezierAnimator cameraPathBezierAnimator = kind.CamPath;
		if (cameraPathBezierAnimator == null)
		{
			cameraPathBezierAnimator = GetRandomCamPath();
		}
		if (cameraPathBezierAnimator != null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(cameraPathBezierAnimator.gameObject) as GameObject;
			CameraPathBezierAnimator component = gameObject.GetComponent<CameraPathBezierAnimator>();
			gameObject.transform.parent = cameraPathBezierAnimator.transform.parent;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.position = cameraPathBezierAnimator.transform.position;
			if (component != null)
			{
				component.pathTime = kind.Ball.currPeriod;
				kind.Ball.transform.parent = component.animationTarget;
				kind.Ball.transform.position = component.animationTarget.position;
				kind.Ball.transform.localScale = Vector3.one;
				kind.Ball.SetStageType(stageType);
				kind.Ball.gameObject.SetActive(false);
				kind.Ball.gameObject.SetActive(true);
				kind.Ball.SetCameraPath(component);
				if (m_ExePaths == null)
				{
					m_ExePaths = new List<CameraPathBezierAnimator>();
				}
				m_ExePaths.Add(component);
				if (isRunning)
				{
					component.Play();
				}
				DreamBubbleParabola parabola = kind.Ball.GetComponent<DreamBubbleParabola>();
				if (parabola != null)
				{
					parabola.SetCameraPath(component);
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the point list on first use. Later calls draw without replacement from m_FTs, which
	/// is refilled when empty, and try up to 500 times to avoid the recent-use queue. A single
	/// point is always returned as is.
	/// </summary>
	private Transform GetRandomFixedTrans()
	{
		if (m_FixedTrans == null)
		{
			if (null == m_GameSystem.GetFixedTranParent())
			{
				return null;
			}
			m_FixedTrans = m_GameSystem.GetFixedTranParent().GetComponentsInChildren<Transform>();
			List<Transform> list = new List<Transform>(m_FixedTrans);
			list.Remove(m_GameSystem.GetFixedTranParent());
			m_FixedTrans = list.ToArray();
			// With 6 points up to 3 recent ones are avoided; with 1 point this line is reached but
			// the early return above means the queue is never used.
			m_FoolproofCount = m_FixedTrans.Length / 2;
			m_Foolproofs = new Queue<Transform>();
		}
		if (m_FixedTrans == null)
		{
			return null;
		}
		if (m_FixedTrans.Length == 0)
		{
			return null;
		}
		if (m_FixedTrans.Length == 1)
		{
			return m_FixedTrans[0];
		}
		if (m_FTs == null || m_FTs.Count == 0)
		{
			m_FTs = new List<Transform>(m_FixedTrans);
		}
		Transform transform = null;
		int tries = 0;
		while (tries < 500)
		{
			tries++;
			transform = m_FTs[UnityEngine.Random.Range(0, m_FTs.Count)];
			if (m_Foolproofs.Contains(transform))
			{
				transform = null;
			}
			if (null != transform)
			{
				m_FTs.Remove(transform);
				break;
			}
		}
		// If every try hit a recent point, any remaining point is taken anyway, so a non-empty
		// pool always yields one.
		if (null == transform)
		{
			transform = m_FTs[UnityEngine.Random.Range(0, m_FTs.Count)];
			m_FTs.Remove(transform);
		}
		// Only points not already queued are added; the oldest is dropped once the queue grows
		// past the cap.
		if (!m_Foolproofs.Contains(transform))
		{
			m_Foolproofs.Enqueue(transform);
			if (m_Foolproofs.Count > m_FoolproofCount)
			{
				m_Foolproofs.Dequeue();
			}
		}
		return transform;
	}
	
	/// <summary>
	/// Paths come only from a DreamBubbleSystem stage. Other stages get null and SetCameraPath
	/// places nothing. Draws use the same no-repeat pool as the fixed points, without the
	/// recent-use queue.
	/// </summary>
	private CameraPathBezierAnimator GetRandomCamPath()
	{
		if (m_CamPaths == null)
		{
			DreamBubbleSystem dreamBubbleSystem = m_GameSystem as DreamBubbleSystem;
			if (dreamBubbleSystem != null)
			{
				m_CamPaths = dreamBubbleSystem.GatAllCamPath();
			}
		}
		if (m_CamPaths == null)
		{
			return null;
		}
		if (m_CamPaths.Length == 0)
		{
			return null;
		}
		if (m_CamPaths.Length == 1)
		{
			return m_CamPaths[0];
		}
		if (m_CPs == null || m_CPs.Count == 0)
		{
			m_CPs = new List<CameraPathBezierAnimator>(m_CamPaths);
		}
		CameraPathBezierAnimator cameraPathBezierAnimator = m_CPs[UnityEngine.Random.Range(0, m_CPs.Count)];
		m_CPs.Remove(cameraPathBezierAnimator);
		return cameraPathBezierAnimator;
	}
	
	public Transform GetColumnParent()
	{
		return columnPosition;
	}
	
	/// <summary>
	/// A times value of 0 or less hides the combo whatever sw says. Otherwise it is shown or hidden
	/// by sw, moved to pos, and shown with a score of 0.
	/// </summary>
	public void ComboSwitch(bool sw, Vector3 pos = default(Vector3), int times = 0)
	{
		if (null == m_LineCombo)
		{
			return;
		}
		if (times <= 0)
		{
			m_LineCombo.gameObject.SetActive(false);
			return;
		}
		m_LineCombo.gameObject.SetActive(sw);
		m_LineCombo.transform.position = pos;
		m_LineCombo.SetDamage(0, times, true);
	}
	
	/// <summary>
	/// Stopping the coroutine by name before starting it restarts the fade, so a new message always
	/// gets the full duration.
	/// </summary>
	public void ShowTipMessage(string message)
	{
		if (null != uiLabTipMessage)
		{
			uiLabTipMessage.text = message;
			base.StopCoroutine("PlayTipMessage");
			base.StartCoroutine("PlayTipMessage");
		}
	}
	
	/// <summary>
	/// Alpha follows 1 - t², so with the 3 s duration it is 0.75 at 1.5 s and 0 at the end, when
	/// the label is hidden.
	/// </summary>
	private IEnumerator PlayTipMessage()
	{
		uiLabTipMessage.gameObject.SetActive(true);
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime * (1f / m_TipMessageTime);
			uiLabTipMessage.alpha = 1f - t * t;
			yield return 0;
		}
		uiLabTipMessage.gameObject.SetActive(false);
		yield break;
	}
	
	/// <summary>
	/// Null data hides the face. Otherwise sw sets visibility and each face part reads its own
	/// fixed slot of sSalonID: 0 hair, 4 head, 1 eyes, 3 blush, 2 mouth.
	/// </summary>
	public void SetFriendFace(bool sw, HelpFriendData data = null)
	{
		if (null == friendFace)
		{
			return;
		}
		if (data == null)
		{
			friendFace.gameObject.SetActive(false);
			return;
		}
		friendFace.gameObject.SetActive(sw);
		friendFace.SetHairPartTexture(data.sSalonID[0], data.iHairColor);
		friendFace.SetHeadPartTexture(data.sSalonID[4]);
		friendFace.SetEyesPartTexture(data.sSalonID[1]);
		friendFace.SetBlushPartTexture(data.sSalonID[3]);
		friendFace.SetMouthPartTexture(data.sSalonID[2]);
		friendFace.SetFriendInfo(data.strRoleName, 0, string.Empty);
	}
	
	/// <summary>
	/// Calls ObjectPool.Unload whenever this object is disabled, including the "BubbleBoom" pool
	/// made in Awake.
	/// </summary>
	private void OnDisable()
	{
		ObjectPool.Unload();
	}
	
	/// <summary>
	/// SetActive is called only when the state actually changes; BGFlashSwitch_N does the same for
	/// the other flash.
	/// </summary>
	public void BGFlashSwitch_P(bool sw)
	{
		if (null != m_BG_Flash_P)
		{
			if (m_BG_Flash_P.gameObject.activeSelf == sw)
			{
				return;
			}
			m_BG_Flash_P.gameObject.SetActive(sw);
		}
	}
	
	public void BGFlashSwitch_N(bool sw)
	{
		if (null != m_BG_Flash_N)
		{
			if (m_BG_Flash_N.gameObject.activeSelf == sw)
			{
				return;
			}
			m_BG_Flash_N.gameObject.SetActive(sw);
		}
	}
	
	/// <summary>
	/// Effect types map to prefab index type - 1, so a type value of 1 uses index 0; 0 or below, or
	/// past the array, does nothing. The clone starts at position and moves toward
	/// m_EffectTargetPosition, and any move effect still playing is stopped first.
	/// </summary>
	public void CreateEffectBallMove(EGameEffectType type, Vector3 position, float lift)
	{
		int prefabIndex = (int)type - 1;
		if (prefabIndex < 0)
		{
			return;
		}
		if (effectPrefabs == null || prefabIndex >= effectPrefabs.Length)
		{
			return;
		}
		GameEffectControl effectPrefab = effectPrefabs[prefabIndex];
		if (effectPrefab == null)
		{
			return;
		}
		GameEffectControl effect = UnityEngine.Object.Instantiate(effectPrefab) as GameEffectControl;
		effect.transform.parent = effectPrefab.transform.parent;
		effect.transform.localScale = Vector3.one;
		effect.transform.position = position;
		if (m_CurrEffectCont != null)
		{
			m_CurrEffectCont.Stop();
		}
		m_CurrEffectCont = effect;
		m_CurrEffectCont.PlayScaleMove(m_EffectTargetPosition.position, lift);
	}
}
