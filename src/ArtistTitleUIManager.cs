/*
 * Runs the visual side of the title screen for ArtistTitleSystem. It fades the panels, fans the
 * title boxes out along a row of destination points and pulls them back, and fills a glow sprite.
 * It also moves and scales the avatar, turns a roulette to each category's angle and builds the
 * stacked condition rows. Input goes back to the system: roulette turns to system.OnTurn, box
 * clicks to system.OnClickBox and the return button to system.OnReturn. Timed steps use coroutines
 * on the application object and string-based Invoke, so the invoked method names must stay as they
 * are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>專門用於藝人稱號的介面管理辭典。</para>
/// </summary>
public class ArtistTitleUIManager : MonoBehaviour
{
	/// <summary>
	/// <para>所有受管介面集合。</para>
	/// </summary>
	[SerializeField]
	private GameObject[] managerGOs;

	/// <summary>
	/// <para>系統實例。</para>
	/// </summary>
	[SerializeField]
	private ArtistTitleSystem system;

	/// <summary>
	/// <para>展開時刻的目標位置集合。</para>
	/// </summary>
	[SerializeField]
	private Transform[] destinations;

	/// <summary>
	/// <para>稱號位置容器。</para>
	/// </summary>
	[SerializeField]
	private ArtistTitle_Box[] boxs;

	/// <summary>
	/// <para>文字盒集合。</para>
	/// </summary>
	private GameObject[] moveGOs;

	/// <summary>
	/// <para>旁邊的金色光柱。</para>
	/// </summary>
	[SerializeField]
	private UISprite uiSprRadiance;

	#region 帳號圖像揮發器原有數值
	/// <summary>
	/// <para>帳號圖像原有的大小。</para>
	/// </summary>
	private Vector3 initScale;

	/// <summary>
	/// <para>帳號圖像原有的位置。</para>
	/// </summary>
	private Vector3 initPos;

	/// <summary>
	/// <para>帳號圖像位置目標位置。</para>
	/// </summary>
	private Vector3 targetPos = new Vector3(1.02f, -1.78f, 1f);

	/// <summary>
	/// <para>帳號圖像目標大小。</para>
	/// </summary>
	private Vector3 targetScale = new Vector3(1.5f, 1.5f, 1f);
	#endregion

	/// <summary>
	/// <para>角度轉盤。</para>
	/// </summary>
	[SerializeField]
	private ArtistTitleRoulette roulette;

	/// <summary>
	/// <para>分割角度一覽。</para>
	/// </summary>
	private float[] angles;

	/// <summary>
	/// <para>焦點標題顯示。</para>
	/// </summary>
	[SerializeField]
	private UILabel uiLabFocusTitle;

	/// <summary>
	/// <para>條件描述容器 - 預製物。</para>
	/// </summary>
	[SerializeField]
	private ArtistTitle_Condition m_ConditionPrefab;

	/// <summary>
	/// <para>當前所有描述物件。</para>
	/// </summary>
	private List<ArtistTitle_Condition> m_AllConditions;

	/// <summary>
	/// <para>每間隔距離。</para>
	/// </summary>
	[SerializeField]
	private int m_Height = -40;

	#region 系統初始化
	/// <summary>
	/// Wiring happens once here; OnTurn and OnClickBox only forward to the system.
	/// </summary>
	private void Awake()
	{
		if (roulette != null)
			roulette.onTurn = OnTurn;

		// Makes one evenly spaced angle per category, indexed by ESavvyType value: five categories
		// give 72° steps, that is 0, 72, 144, 216 and 288.
		int typeCount = System.Enum.GetNames(typeof(ArtistTitleSystem.ESavvyType)).Length;

		float startAngle = 0f;

		angles = new float[typeCount];
		float eachAngle = 360f / typeCount;
		for (int i = 0; i < angles.Length; i++)
		{
			// The modulo keeps each angle within [0, 360) even with a non-zero startAngle.
			angles[i] = (i * eachAngle + startAngle) % 360f;
		}

		if (boxs != null)
		{
			// moveGOs mirrors boxs slot for slot, so Unfold and Withdraw can check its length
			// against destinations; a null box leaves a null slot.
			moveGOs = new GameObject[boxs.Length];
			for (int i = 0; i < boxs.Length; i++)
			{
				if (boxs[i] == null)
					continue;

				moveGOs[i] = boxs[i].gameObject;

				boxs[i].onClick = OnClickBox;
				// The stored index is what OnClickBox reports, tying each box to the same position
				// in the system's title list.
				boxs[i].index = i;
			}
		}
	}
	#endregion

	/// <summary>
	/// <para>轉盤觸發時刻的事件。</para>
	/// </summary>
	private void OnTurn(ArtistTitleSystem.ETurnDirect direct)
	{
		system.OnTurn(direct);
	}

	/// <summary>
	/// <para>開啟或關閉介面。</para>
	/// </summary>
	public void UISwitch(bool sw, UIFade.OnFadeEndHandler onFinished = null)
	{
		bool on = true, off = false;

		// On close, the boxes withdraw over 0.2 s, and 0.1 s later UIBack restores the avatar and
		// fades the panels out, with the stored callback as the fade's end handler.
		if (sw == off)
		{
			Withdraw(destinations, moveGOs, 0.2f);

			// The callback is kept in a field because Invoke passes no arguments; a second close
			// before UIBack runs replaces it.
			onBackFinished = onFinished;
			Invoke("UIBack", 0.1f);
		}
		else if (sw == on)
		{
			// These are captured before Unfold moves the avatar to targetPos and targetScale, so
			// UIBack can put it back.
			initPos = SWDApplication.instance.avatarSystem.GetAvatarPostion();
			initScale = SWDApplication.instance.avatarSystem.GetAvatarSize();

			// Unfolding waits until the fade-in ends and OnUIFadeInFinished runs.
			UIFade.FadeInFadeOut(managerGOs, null, OnUIFadeInFinished);
		}
	}

	private UIFade.OnFadeEndHandler onBackFinished;
	private void UIBack()
	{
		// Restores the avatar over 0.3 s, the same time the unfold took to move it.
		iTween.MoveTo(SWDApplication.instance.avatarSystem.PartSelector.avatarGirl, initPos, 0.3f);
		iTween.ScaleTo(SWDApplication.instance.avatarSystem.PartSelector.avatarGirl, initScale, 0.3f);

		UIFade.FadeOutFadeIn(managerGOs, null, onBackFinished, null, 0f);
	}

	/// <summary>
	/// <para>當努去離開按鈕時。</para>
	/// </summary>
	public void OnClickReturn()
	{
		system.OnReturn();
	}

	/// <summary>
	/// <para>當介面淡入結束時。</para>
	/// </summary>
	private void OnUIFadeInFinished(object obj)
	{
		Unfold(destinations, moveGOs, 0.3f);
	}

	/// <summary>
	/// <para>展開內容。</para>
	/// </summary>
	private void Unfold(Transform[] destinations, GameObject[] gos, float process, bool isRadiance = true)
	{
		if (destinations == null)
			return;

		if (gos == null)
			return;

		// Each box needs exactly one destination, and an empty set does nothing.
		if (destinations.Length != gos.Length || destinations.Length == 0)
			return;

		// A single box is placed directly, which also avoids dividing by destinations.Length - 1
		// in ExecuteUnfold.
		if (destinations.Length == 1)
		{
			gos[0].transform.position = destinations[0].position;
			return;
		}

		// The coroutine runs on the application object, so it is tied to that object rather than
		// to this manager.
		SWDApplication.instance.StartCoroutine(ExecuteUnfold(destinations, gos, process, isRadiance));
	}

	/// <summary>
	/// <para>開始將物件移動到目標位置。</para>
	/// </summary>
	private IEnumerator ExecuteUnfold(Transform[] destinations, GameObject[] gos, float process, bool isRadiance)
	{
		// The time is split over the gaps between points: 0.3 s with 8 destinations gives about
		// 0.043 s per step.
		float eachProcess = process / (destinations.Length - 1);

		// Because every box restarts from the first point, the re-unfold during a turn replays the
		// fan from the same place.
		for (int i = 0; i < gos.Length; i++)
		{
			if (gos[i] != null)
				gos[i].transform.position = destinations[0].transform.position; // 強制先到起始點，再進行移動。
		}

		if (isRadiance && uiSprRadiance != null)
			SWDApplication.instance.StartCoroutine(Move(process));

		// This sets iTween's shared default ease, so it also applies to later iTween calls that
		// set no ease of their own.
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveTo(SWDApplication.instance.avatarSystem.PartSelector.avatarGirl, targetPos, 0.3f);
		iTween.ScaleTo(SWDApplication.instance.avatarSystem.PartSelector.avatarGirl, targetScale, 0.3f);

		// Step i sends boxes i and above to destinations[i], so box k stops at destination k. With
		// 3 boxes, step 1 moves boxes 1 and 2 to point 1, step 2 moves box 2 on to point 2, and
		// box 0 never leaves point 0.
		for (int i = 1; i < destinations.Length; i++)
		{
			for (int k = 0; k < gos.Length; k++)
			{
				if (k < i)
					continue;

				iTween.MoveTo(gos[k], destinations[i].position, eachProcess);
			}

			// Each step waits out its own moves before the next begins.
			yield return new WaitForSeconds(eachProcess);
		}
	}

	/// <summary>
	/// <para>展開或收攏動畫。</para>
	/// </summary>
	private IEnumerator Move(float process, bool isUnfold = true)
	{
		float t = 0f;
		while (t < 1f)
		{
			// t rises by deltaTime / process each frame, so it passes 1 after about process
			// seconds. The fill goes from 0 to 1 when unfolding and from 1 to 0 when withdrawing.
			t += Time.deltaTime * (1f / process);

			if (isUnfold)
				uiSprRadiance.fillAmount = t;
			else
				uiSprRadiance.fillAmount = 1f - t;

			yield return 0;
		}
	}

	/// <summary>
	/// <para>執行旋轉。</para>
	/// </summary>
	public void ExecuteTurn(ArtistTitleSystem.ESavvyType type, ArtistTitleSystem.OnFinishedHandler onFinished)
	{
		// Only one pending turn callback is held, and OnTurnFinished calls it.
		onTurnFinished = onFinished;

		float angle = angles[(int)type];

		// The boxes replay the fan without the glow fill while the roulette turns.
		Unfold(destinations, moveGOs, 0.3f, false);

		if (roulette != null)
			roulette.ExecuteTurn(angle, 0.35f);

		// Fires after 0.35 s, the length of the roulette turn, and so releases the system's turn
		// lock.
		Invoke("OnTurnFinished", 0.35f);
	}

	private ArtistTitleSystem.OnFinishedHandler onTurnFinished;
	private void OnTurnFinished()
	{
		if (onTurnFinished != null)
			onTurnFinished(null);
	}

	/// <summary>
	/// <para>收攏。</para>
	/// </summary>
	private void Withdraw(Transform[] destinations, GameObject[] gos, float process)
	{
		if (destinations == null)
			return;

		if (gos == null)
			return;

		// Same guards as Unfold, but without the single-box shortcut.
		if (destinations.Length != gos.Length || destinations.Length == 0)
			return;

		SWDApplication.instance.StartCoroutine(ExecuteWithdraw(destinations, gos, process));
	}

	/// <summary>
	/// <para>開始將物件移動回起始點位置。</para>
	/// </summary>
	private IEnumerator ExecuteWithdraw(Transform[] destinations, GameObject[] gos, float process)
	{
		float eachProcess = process / (destinations.Length - 1);

		if (uiSprRadiance != null)
			SWDApplication.instance.StartCoroutine(Move(process, false));

		// One frame passes after the glow starts before any box moves.
		yield return 0;

		iTween.Defaults.easeType = iTween.EaseType.linear;

		// Walks back from the second-to-last point, and step i pulls the boxes above i to
		// destinations[i]. With 3 boxes, step 1 brings box 2 to point 1 and step 0 brings boxes 1
		// and 2 to point 0, where box 0 already sits.
		for (int i = destinations.Length - 2; i >= 0; i--)
		{
			for (int k = 0; k < gos.Length; k++)
			{
				if (k <= i)
					continue;

				iTween.MoveTo(gos[k], destinations[i].position, eachProcess);
			}

			yield return new WaitForSeconds(eachProcess);
		}
	}

	/// <summary>
	/// <para>當點擊某個容器內容時刻發生的事件。</para>
	/// </summary>
	private void OnClickBox(ArtistTitle_Box box)
	{
		if (system != null)
			system.OnClickBox(box.index);
	}

	/// <summary>
	/// <para>設置藝人類別。</para>
	/// </summary>
	public void SetTitleType(ArtistTitleSystem.ESavvyType type)
	{
		// Sets the roulette straight to the category's angle with no turn; ExecuteTurn is the
		// animated path.
		float angle = angles[(int)type];

		if (roulette != null)
			roulette.SetAngle(angle);
	}

	/// <summary>
	/// <para>設置左方型文字按鈕。</para>
	/// </summary>
	public void SetButtons(List<ArtistTitleSystem.TitleContent> titles)
	{
		if (boxs == null)
			return;

		if (titles == null)
			return;

		// Every box is rewritten, so boxes left over from a longer list in another category show
		// '???' again.
		for (int i = 0; i < boxs.Length; i++)
		{
			if (i >= titles.Count) // 如果稱號集合不足8等則設為尚未達成。
			{
				boxs[i].SetText("???");
				boxs[i].SetState(ArtistTitle_Box.EState.Yet);
				continue;
			}

			if (boxs[i] == null)
				continue;

			if (titles[i] == null)
				continue;

			boxs[i].SetText(titles[i].title);
			boxs[i].SetState(titles[i].state);
		}
	}

	/// <summary>
	/// <para>設置中心大標題文字。</para>
	/// </summary>
	public void SetFocusTitle(string title)
	{
		// Sentence 14001 is a format string, and the title name is its argument.
		if (uiLabFocusTitle != null)
			uiLabFocusTitle.text = string.Format(SentenceManager.GetSystemSentence(14001), title);
	}

	/// <summary>
	/// <para>清除所有條件描述。</para>
	/// </summary>
	private void ClearConditions()
	{
		// Every row object is destroyed and the list is dropped, so each SetFocusCondition starts
		// from an empty stack.
		if (m_AllConditions == null)
			return;

		for (int i = 0; i < m_AllConditions.Count; i++)
		{
			Destroy(m_AllConditions[i].gameObject);
			m_AllConditions[i] = null;
		}

		m_AllConditions = null;
	}

	/// <summary>
	/// <para>設置當前聚焦的稱號條件敘述。</para>
	/// </summary>
	public void SetFocusCondition(ArtistTitleSystem.TitleContent tc)
	{
		// A null content leaves the current rows in place.
		if (tc == null)
			return;

		ClearConditions();

		m_AllConditions = new List<ArtistTitle_Condition>();

		// An unreached title shows a single unmet row with sentence 14002 instead of its real
		// conditions, and the title data is never read.
		if (tc.state == ArtistTitle_Box.EState.Yet)
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(0);
			newCondition.SetText(SentenceManager.GetSystemSentence(14002));
			newCondition.SetStatus(false);
			m_AllConditions.Add(newCondition);
			return;
		}

		// If the title has no data row, the screen is left with no rows.
		S_ArtistTitleData_Tmp tds = GameDataDB.ArtistTitleDataDB.GetData(tc.guid);
		if (tds == null)
			return;

		// no counts the rows actually added and gives each row its slot, so skipped conditions
		// leave no gap. For example, if only notice group 2 and Song apply, they take slots 0 and
		// 1.
		int no = 0;

		/// 目標群組 ///
		if (!string.IsNullOrEmpty(GetNoticeConditionText(tds.NoticeGroup1, tds.NoticeValue1)))
		{
			// An empty text means the notice condition does not apply and no row is made; the row
			// counts as met once the role's finished count for the group reaches the required
			// count.
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetNoticeConditionText(tds.NoticeGroup1, tds.NoticeValue1));
			newCondition.SetStatus(CheckNoticeCondition(tds.NoticeGroup1, tds.NoticeValue1));
			no++;
			m_AllConditions.Add(newCondition);
		}

		if (!string.IsNullOrEmpty(GetNoticeConditionText(tds.NoticeGroup2, tds.NoticeValue2)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetNoticeConditionText(tds.NoticeGroup2, tds.NoticeValue2));
			newCondition.SetStatus(CheckNoticeCondition(tds.NoticeGroup2, tds.NoticeValue2));
			no++;
			m_AllConditions.Add(newCondition);
		}

		if (!string.IsNullOrEmpty(GetNoticeConditionText(tds.NoticeGroup3, tds.NoticeValue3)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetNoticeConditionText(tds.NoticeGroup3, tds.NoticeValue3));
			newCondition.SetStatus(CheckNoticeCondition(tds.NoticeGroup3, tds.NoticeValue3));
			no++;
			m_AllConditions.Add(newCondition);
		}

		/// 獎項條件 ///
		if (!string.IsNullOrEmpty(tds.Note2))
		{
			// The award row shows Note2 as it is and asks the role system whether the award
			// requirement is met.
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(tds.Note2);
			newCondition.SetStatus(SWDApplication.instance.roleSystem.TotalAwardsDataByCondition(tds));
			no++;
			m_AllConditions.Add(newCondition);
		}

		/// 能力需求 ///
		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Acting, tds.Acting)))
		{
			// Each ability row appears only for a positive requirement and is met when the role's
			// total for that ability is at least the required value; the rows always come in this
			// fixed order.
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Acting, tds.Acting));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Acting) >= tds.Acting);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Song, tds.Song)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Song, tds.Song));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Song) >= tds.Song);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Manners, tds.Manners)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Manners, tds.Manners));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Manners) >= tds.Manners);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Eloquence, tds.Eloquence)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Eloquence, tds.Eloquence));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Eloquence) >= tds.Eloquence);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Dynamic, tds.Dynamic)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Dynamic, tds.Dynamic));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Dynamic) >= tds.Dynamic);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Wit, tds.Wit)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Wit, tds.Wit));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Wit) >= tds.Wit);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Confidence, tds.Confidence)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Confidence, tds.Confidence));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Confidence) >= tds.Confidence);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Physical, tds.Physical)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Physical, tds.Physical));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Physical) >= tds.Physical);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Sexy, tds.Sexy)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Sexy, tds.Sexy));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Sexy) >= tds.Sexy);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Rebellion, tds.Rebellion)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Rebellion, tds.Rebellion));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Rebellion) >= tds.Rebellion);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Affinity, tds.Affinity)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Affinity, tds.Affinity));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Affinity) >= tds.Affinity);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Fashion, tds.Fashion)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Fashion, tds.Fashion));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Fashion) >= tds.Fashion);
			no++;
			m_AllConditions.Add(newCondition);
		}


		if (!string.IsNullOrEmpty(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Views, tds.Views)))
		{
			ArtistTitle_Condition newCondition = GetConditionInstantiate(no);
			newCondition.SetText(GetAttributesConditionText(ENUM_AbilityType.ENUM_AbilityType_Views, tds.Views));
			newCondition.SetStatus(SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views) >= tds.Views);
			no++;
			m_AllConditions.Add(newCondition);
		}
	}

	/// <summary>
	/// <para>透過預製物實例化出來的物件。</para>
	/// </summary>
	private ArtistTitle_Condition GetConditionInstantiate(int index)
	{
		// Each row is a clone of the template, placed under the template's parent and offset by
		// m_Height per slot: with -40, slot 3 sits 120 units below the template.
		ArtistTitle_Condition newCondition = Instantiate(m_ConditionPrefab) as ArtistTitle_Condition;
		newCondition.transform.transform.parent = m_ConditionPrefab.transform.parent;
		newCondition.transform.localScale = Vector3.one;
		newCondition.transform.localPosition = m_ConditionPrefab.transform.localPosition + new Vector3(0, m_Height * index, 0);
		// The clone is activated whatever the template's own active state is.
		newCondition.gameObject.SetActive(true);

		return newCondition;
	}

	/// <summary>
	/// <para>用於檢查角色目前是否達成目標某個次數要求的條件。</para>
	/// </summary>
	private bool CheckNoticeCondition(ENUM_NoticeTargetGroup group, int count)
	{
		return SWDApplication.instance.roleSystem.GetNoticeFinishGroupCount(group) >= count;
	}

	/// <summary>
	/// <para>取得指定目的組合和要求次數所對應的描述文字。</para>
	/// </summary>
	private string GetNoticeConditionText(ENUM_NoticeTargetGroup group, int count)
	{
		// A count of 0 or less means there is no requirement, and the empty text tells callers to
		// skip the row.
		if (count <= 0)
			return string.Empty;

		// Each of the five groups has its own sentence, 14103 to 14107, with the count as its
		// argument; any other group gives empty text.
		switch (group)
		{
			case ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_1:
				return string.Format(SentenceManager.GetSystemSentence(14103), count);
			case ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_2:
				return string.Format(SentenceManager.GetSystemSentence(14104), count);
			case ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_3:
				return string.Format(SentenceManager.GetSystemSentence(14105), count);
			case ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_4:
				return string.Format(SentenceManager.GetSystemSentence(14106), count);
			case ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_5:
				return string.Format(SentenceManager.GetSystemSentence(14107), count);
		}

		return string.Empty;
	}

	/// <summary>
	/// <para>取得指定條件數值所對應的條件描述文字。</para>
	/// </summary>
	private string GetAttributesConditionText(ENUM_AbilityType type, int value)
	{
		// A value of 0 or less, or the Empty and Max markers, gives empty text, so no row is
		// built.
		if (value <= 0)
			return string.Empty;

		if (type == ENUM_AbilityType.ENUM_AbilityType_Empty)
			return string.Empty;

		if (type == ENUM_AbilityType.ENUM_AbilityType_Max)
			return string.Empty;

		// Sentence 14108 takes the ability's display word and the required value.
		return string.Format(SentenceManager.GetSystemSentence(14108), S_Ability.GetAbilityWord(type), value);
	}
}
