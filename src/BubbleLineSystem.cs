/*
 * Runs a timed line-connect bubble stage. On start it loads the level for the stage guid, lays out
 * a grid of columns of balls under the UI, and waits for a countdown before play begins. Pressing
 * a ball starts a chain, dragging onto an adjacent matching ball extends it, and dragging back
 * onto the previous ball undoes the last link. Releasing a chain of two or more bursts and scores
 * it, and timed Invokes then destroy balls, refill the columns and re-enable input. Update runs
 * the clock, handles timeout and expires any score multiplier, while m_Operable blocks input from
 * release until ResetOpera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BubbleLineSystem : IGameStage
{
	const int MOVE_TIMES = 60;
	/// <summary>
	/// Number given to the invisible touch-catching ball. The press and drag handlers ignore it for
	/// starting or extending a chain, so it only forwards releases.
	/// </summary>
	const int VIRTUAL_BALL_NUMBER = 9999;

	[SerializeField]
	private BubbleLineSetting setting;

	private float currSec;		// 目前剩餘時間
	private BubbleLineColumn[] allColumns;		// 放置球數
	/// <summary>
	/// The chain in the order it was touched: index 0 is the pressed ball and the last entry is the
	/// head that new links attach to.
	/// </summary>
	private List<BubbleLineBall> m_AllConnectBalls;
	/// <summary>
	/// One line effect is pushed per added link, so popping removes the newest segment when the
	/// chain is undone.
	/// </summary>
	private Stack<GameObject> m_AllLines;

	private UIAtlas m_CurrAtlas;
	private BubbleLineLevel m_CurrLevelData;

	/// <summary>
	/// Cleared on release. It is set again at once when nothing bursts, otherwise only by
	/// ResetOpera after refilling, so drags during the burst and refill animation are ignored.
	/// </summary>
	private bool m_Operable = true;

	/// <summary>
	/// Set to 1 when a burst chain reaches the level's fallEffectCount. ReplenishBalls then gives
	/// one random short column special refill arguments, and ResetOpera sets it back to 0.
	/// </summary>
	private int m_GetEffectCount = 0;
	/// <summary>
	/// Score multiplier and its remaining seconds; Update restores 1.0 once the time runs out.
	/// </summary>
	private float m_CurrMultiple = 1.0f;
	private float m_CurrMultipleTime = 0.0f;

	public override void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
	{
		base.StartExecute(onFinished, stageGuid, executeTimes);

		// tmpTime is the duration kept if no level data loads.
		currSec = tmpTime;

		// set level
		S_Stage_Tmp data = GameDataDB.StageDB.GetData(stageGuid);
		if (data != null)
		{
			// The stage's Level value is shifted down by one before lookup, and GetLevelData
			// clamps it into the level array.
			m_CurrLevelData = setting.GetLevelData((EGameStageLevel)data.Level - 1);
		}

		if (m_CurrLevelData != null)
		{
			currSec = m_CurrLevelData.time;

			// Must run before Ready, because Ready passes m_InitEffectBalls to the columns when
			// they create their balls.
			SetInitEffectBallData();

			setting.PositiveSwitch = m_CurrLevelData.PositiveSwitch;
			setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
		}

		if (uiManager != null)
		{
			uiManager.SetCurrSec(currSec, m_CurrLevelData != null ? m_CurrLevelData.time : currSec);
		}

		//  Texture
		if (data != null)
		{
			m_CurrAtlas = ResourceManager.Instance.GetUI(data.BallAtlas);
		}

		// The grid is built before the countdown, but isPlaying is only set by Play when the
		// countdown calls it, so input is ignored until then.
		Ready();

		if (uiManager != null)
		{
			uiManager.ReadyCountdown(Play, isFirst);
		}
	}

	public override Transform GetFixedTranParent()
	{
		return null;
	}

	public override Transform GetCamPathParent()
	{
		return null;
	}

	public override void OnUseItem(int itemIndex)
	{
	}

	public override void OnQuit()
	{
		ENUM_GameEvaluation _enum = ENUM_GameEvaluation.ENUM_GameEvaluation_Quit;
		if (onFinished != null)
		{
			onFinished(_enum, currScore, false, null);
		}
	}

	List<InitEffectLineBallData> m_InitEffectBalls { get; set; }



	private void Ready()
	{
		int _w = 0;
		if (m_CurrLevelData != null)
		{
			_w = GetWidth();
		}

		// Keeps at least one column when no level data loaded.
		_w = Mathf.Max(1, _w);
		allColumns = new BubbleLineColumn[_w];

		Transform _ballParent = new GameObject("BallParent").transform;
		_ballParent.parent = uiManager.GetColumnParent();

		_ballParent.localPosition	= Vector3.zero;
		_ballParent.localScale		= Vector3.one;

		float _deltaX = 105.0f;		// 一單位間距
		// Centres columns on x = 0. For 5 columns, firstX = -(5 * 0.5 * 105) + 52.5 = -210, giving
		// x = -210, -105, 0, 105, 210.
		float _firstX = -(allColumns.Length * 0.5f * _deltaX) + _deltaX * 0.5f;

		float _deltaY = 105.0f;
		int _height = GetHeight();

		// Same centring vertically from the top row down. Height 5 gives firstY = 2.5 * 105 - 52.5
		// = 210.
		float _firstY = _height * 0.5f * _deltaY - _deltaY * 0.5f;
		for ( int _Column = 0; _Column < allColumns.Length; _Column++ )
		{
			GameObject _cObj = new GameObject();
			allColumns[_Column] = _cObj.AddComponent<BubbleLineColumn>();

			_cObj.transform.parent = _ballParent;
			_cObj.transform.localScale = Vector3.one;
			_cObj.transform.localPosition = new Vector3(_firstX + _deltaX * _Column, _firstY, 0);
			_cObj.name = "Column_" + _Column.ToString();

			allColumns[_Column].columnIndex = _Column;
			allColumns[_Column].system = this;
			allColumns[_Column].uiManager = uiManager;
		}

		for ( int _i = 0; _i < allColumns.Length; _i++ )
		{
			// Every ball receives the press and drag callbacks, so all input routes back here.
			allColumns[_i].CreateInitBalls(GetHeight(), OnPressBall, OnDragEnterBall, OnDragExitBall, m_InitEffectBalls);
		}

		// The virtual touch object carries the sentinel number, so releases made off the real
		// balls still reach OnPressBall.
		GameObject _vObj = uiManager.virtualTouchGO;
		if (_vObj != null)
		{
			BubbleLineBall _vBall = _vObj.AddComponent<BubbleLineBall>();
			_vBall.onPress = OnPressBall;
			_vBall.onDragEnter = OnDragEnterBall;
			_vBall.onDragExit = OnDragExitBall;
			_vBall.SetVirtual(VIRTUAL_BALL_NUMBER);
		}
	}

	private void Play()
	{
		isPlaying = true;

		if (uiManager != null)
		{
			uiManager.SetAvatarActive(actName);
		}
	}


	public BubbleLineBall GetBallRandom(EBubbleCrushKind kind, List<int> excludes = null)
	{
		if (setting == null)
		{
			return null;
		}

		// m_CurrLevelData must be loaded, since its colour count is read here.
		BubbleLineBall _ball = setting.GetBallRandom(kind, m_CurrLevelData.colorBallCount, excludes, m_CurrAtlas);

		return _ball;
	}

	/// <summary>
	/// Returns null before Ready or for a column index past the last column; otherwise the column
	/// resolves the index.
	/// </summary>
	public BubbleLineBall GetBall(int column, int index)
	{
		if (allColumns == null)
		{
			return null;
		}

		if (column >= allColumns.Length)
		{
			return null;
		}

		return allColumns[column].GetBall(index);
	}

	private void OnPressBall(BubbleLineBall ball, bool isDown)
	{
		const bool down = true;

		if (!isPlaying)
		{
			return;
		}

		if (isPause)
		{
			return;
		}

		if (!m_Operable)
		{
			return;
		}

		if (ball == null)
		{
			SWDApplication.UniWarningDebug("ERROR:ball is null!");
			return;
		}

		// Any release locks input and evaluates the chain, even one on the virtual ball. A press
		// on a real ball replaces the chain with just that ball.
		if (isDown != down)
		{
			m_Operable = false;
			ExeCheckBurst();
		}
		else if (isDown == down)
		{
			if (ball.Number == VIRTUAL_BALL_NUMBER)
			{
				return;
			}

			if (m_AllConnectBalls == null)
			{
				m_AllConnectBalls = new List<BubbleLineBall>();
			}
			m_AllConnectBalls.Clear();

			m_AllConnectBalls.Add(ball);

			if (uiManager != null)
			{
				uiManager.PlaySound(GameStageUIManager.ESoundType.Select);
			}

			SetFocus();
		}
	}

	private void OnDragEnterBall(BubbleLineBall ball)
	{
		if (!isPlaying)
		{
			return;
		}
		
		if (isPause)
		{
			return;
		}

		if (!m_Operable)
		{
			return;
		}
		
		if (ball == null)
		{
			SWDApplication.UniWarningDebug("ERROR:ball is null!");
			return;
		}
		
		if (ball.Number == VIRTUAL_BALL_NUMBER)
		{
			return;
		}

		// Entering a ball when no chain exists behaves like pressing it.
		if (m_AllConnectBalls == null || m_AllConnectBalls.Count == 0)
		{
			OnPressBall(ball, true);
			return;
		}

		bool _check = false;
		// Re-entering the second-to-last ball means the finger moved back, so the head link is
		// undone instead of extending.
		if (m_AllConnectBalls.Count >= 2)
		{
			BubbleLineBall _cb = m_AllConnectBalls[m_AllConnectBalls.Count - 2];
			if (ball == _cb)
			{
				_check = true;
			}
		}

		switch (_check)
		{
			case false:
				// Extending requires a ball not already in the chain, of Score type, with a
				// matching colour.
				if (m_AllConnectBalls.Contains(ball))
				{
					return;
				}
				if (ball.ballType != EDreamBubbleBallType.Score)
				{
					return;
				}
				if (!CheckColor(ball))
				{
					return;
				}

				BubbleLineBall _nb = m_AllConnectBalls[m_AllConnectBalls.Count - 1];
				if (_nb == null)
				{
					return;
				}
				// The ball must also be within one row and one column of the head, so diagonals
				// count. A head at column 2 row 3 accepts column 3 row 4 but not column 4 row 3.
				if ((Mathf.Abs(_nb.indexInColumn - ball.indexInColumn) > 1) || (Mathf.Abs(_nb.column.columnIndex - ball.column.columnIndex) > 1))
				{
					return;
				}
				m_AllConnectBalls.Add(ball);
				if (uiManager != null)
				{
					uiManager.PlaySound(GameStageUIManager.ESoundType.Select);
				}
				SetFocus();
				if (uiManager != null)
				{
					if (m_AllLines == null)
					{
						m_AllLines = new Stack<GameObject>();
					}
					GameObject _l = uiManager.CreateLineEffect(_nb.transform.position, ball.transform.position);
					m_AllLines.Push(_l);
				}
				break;
			case true:
				// Undo drops the head and the newest line segment together, keeping lines and
				// links in step.
				m_AllConnectBalls.RemoveAt(m_AllConnectBalls.Count - 1);
				SetFocus();

				if (m_AllLines != null && m_AllLines.Count > 0)
				{
					Destroy(m_AllLines.Pop().gameObject);
				}
				break;
			default:
				break;
		}

		if (m_AllConnectBalls.Count > 0)
		{
			if (uiManager != null)
			{
				// The combo label shows the link count (balls minus one), offset slightly up-left
				// from the head.
				uiManager.ComboSwitch(true, m_AllConnectBalls[m_AllConnectBalls.Count - 1].transform.position + new Vector3(-0.2f, 0.2f, 0f), m_AllConnectBalls.Count - 1);
			}
		}
	}

	/// <summary>
	/// With one ball in the chain, a Props starter accepts any colour; otherwise numbers must match
	/// the starter. From two balls on the match is against index 1, so after a Props start the
	/// first linked ball sets the colour. Example: Props then red means later balls must be red.
	/// </summary>
	private bool CheckColor(BubbleLineBall ball)
	{
		if (m_AllConnectBalls == null || m_AllConnectBalls.Count == 0)
		{
			return false;
		}
		if (m_AllConnectBalls.Count == 1)
		{
			if (m_AllConnectBalls[0].ballType == EDreamBubbleBallType.Props)
			{
				return true;
			}
			else
			{
				return (ball.Number == m_AllConnectBalls[0].Number);
			}
		}
		else
		{
			return (ball.Number == m_AllConnectBalls[1].Number);	
		}
	}

	private void OnDragExitBall(BubbleLineBall ball)
	{
	}

	/// <summary>
	/// Focuses exactly the balls in the chain and unfocuses every other ball; with a null chain all
	/// balls unfocus.
	/// </summary>
	private void SetFocus()
	{
		for (int _Column = 0; _Column < allColumns.Length; _Column++)
		{

			if (allColumns[_Column] == null)
			{
				continue;
			}
			if (allColumns[_Column].balls == null)
			{
				continue;
			}
			for (int i = 0; i < allColumns[_Column].balls.Count; i++)
			{
				if (allColumns[_Column].balls[i] == null)
				{
					continue;
				}
				if (m_AllConnectBalls != null)
				{
					if (m_AllConnectBalls.Contains(allColumns[_Column].balls[i]))
					{
						allColumns[_Column].balls[i].Focus(true);
					}
					else
					{
						allColumns[_Column].balls[i].Focus(false);
					}
				}
				else
				{
					allColumns[_Column].balls[i].Focus(false);
				}
			}
		}
	}

	#region BallBust
	private void ExeCheckBurst()
	{
		// Lines and the combo display are cleared on every release, whether or not anything
		// bursts.
		ClearLine();
		if (uiManager != null)
		{
			uiManager.ComboSwitch(false, new Vector3());
		}
		if (m_AllConnectBalls == null || m_AllConnectBalls.Count == 0)
		{
			m_Operable = true;
			SetFocus();
			return;
		}
		// A single ball is not a chain: input returns immediately and nothing scores.
		if (m_AllConnectBalls.Count == 1)
		{
			m_AllConnectBalls.Clear();

			m_Operable = true;
			SetFocus();
			return;
		}


		for ( int _i = 0; _i < m_AllConnectBalls.Count; _i++ )
		{
			if ( m_AllConnectBalls[_i] != null )
			{
				m_AllConnectBalls[_i].burst = true;
			}
		}

		if ( m_AllConnectBalls.Count >= m_CurrLevelData.fallEffectCount )
		{
			m_GetEffectCount = 1;
		}
		// score
		Score();

		m_AllConnectBalls.Clear();

		// The short delay lets the score effect start before the balls are removed.
		Invoke("DestroyBalls", 0.05f);
	}
	#endregion
	#region Line
	private void ClearLine()
	{
		if (m_AllLines == null)
		{
			return;
		}

		while (m_AllLines.Count > 0)
		{
			Destroy(m_AllLines.Pop().gameObject);
		}

		// Nulling makes the next added link allocate a fresh stack.
		m_AllLines = null;
	}
	#endregion
	void DestroyBalls()
	{
		if (uiManager != null)
		{
			uiManager.PlaySound(GameStageUIManager.ESoundType.Break);
		}
		float _time = 0.5f;
		
		// Sets iTween's default ease before the columns animate removing burst balls.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		
		for ( int _i = 0; _i < allColumns.Length; _i++ )
		{
			if (allColumns[_i] != null)
			{
				allColumns[_i].DeleteBrustedItems(_time);
			}
		}
		// Refilling starts just after the 0.5 s removal animation.
		Invoke("ReplenishBalls", _time + 0.01f);
	}
	
	void ReplenishBalls()
	{
		float _time = 0.5f;

		// Columns holding fewer balls than their row count lost balls in the burst. One of them is
		// picked at random to receive count 1 and the level's ruleFallTime when the effect flag is
		// set.
		List<int> _fallList = new List<int>();
		for ( int _i = 0; _i < allColumns.Length; _i++ )
		{
			if (allColumns[_i].balls.Count < allColumns[_i].numberOfRows)
			{
				_fallList.Add(allColumns[_i].columnIndex);
			}
		}
		int _index = _fallList[UnityEngine.Random.Range(0, _fallList.Count)];

		for ( int _i = 0; _i < allColumns.Length; _i++ )
		{
			if (m_GetEffectCount > 0)
			{
				if (_i == _index)
				{	
					allColumns[_i].ReplenishBalls(OnPressBall, OnDragEnterBall, OnDragExitBall, _time, 1, m_CurrLevelData.ruleFallTime);
				}
				else
				{
					allColumns[_i].ReplenishBalls(OnPressBall, OnDragEnterBall, OnDragExitBall, _time, 0, 0.0f);
				}
			}
			else
			{
				allColumns[_i].ReplenishBalls(OnPressBall, OnDragEnterBall, OnDragExitBall, _time, 0, 0.0f);
			}
		}
		// Input returns 0.3 s (0.5 - 0.2) after refilling starts, before the 0.5 s fall ends.
		Invoke("ResetOpera", _time - 0.2f);
	}	

	// 計分
	private void Score()
	{

		// Base score comes from chain length. A Props starter then adds or removes time or score
		// (score effects also add baseScore), or starts a timed multiplier of effectMultiple or
		// its reciprocal. The Clear effects change nothing here.
		int _score = GetScore();

		if (m_AllConnectBalls[0].ballType == EDreamBubbleBallType.Props)
		{
			switch (m_AllConnectBalls[0].effectType)
			{
				case EGameEffectType.Posttive_1_AddSec:
					currSec += m_CurrLevelData.effectAddLessTime;
					break;
				case EGameEffectType.Posttive_2_AddScore:
					_score += m_CurrLevelData.effectAddLessScore + baseScore;
					break;
				case EGameEffectType.Posttive_3_ScoreDouble:
					m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
					m_CurrMultiple = m_CurrLevelData.effectMultiple;
					if (uiManager != null)
					{
						uiManager.CreateEffectBallMove(EGameEffectType.Posttive_3_ScoreDouble, m_AllConnectBalls[0].transform.position, m_CurrLevelData.effectMultipleTime);
					}
					break;
				case EGameEffectType.Posttive_4_Clear:

					break;
				case EGameEffectType.Negative_1_LessSec:

					currSec -= m_CurrLevelData.effectAddLessTime;
					break;
				case EGameEffectType.Negative_2_LessScore:
					_score -= m_CurrLevelData.effectAddLessScore + baseScore;
					break;
				case EGameEffectType.Negative_3_ScoreHalf:
					m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
					m_CurrMultiple = 1.0f / m_CurrLevelData.effectMultiple;
					if (uiManager != null)
					{
						uiManager.CreateEffectBallMove(EGameEffectType.Negative_3_ScoreHalf, m_AllConnectBalls[0].transform.position, m_CurrLevelData.effectMultipleTime);
					}
					break;
				case EGameEffectType.Negative_4_Clear:
					
					break;
			}
		}
		// The multiplier applies after effect bonuses and the int cast truncates. For example, 155
		// * 0.5 = 77.5 becomes 77.
		_score = (int)(_score * m_CurrMultiple);
		if (uiManager != null)
		{
			uiManager.CreateScoreEffect(m_AllConnectBalls[m_AllConnectBalls.Count - 1].transform.position, _score, m_AllConnectBalls.Count - 1, true);
		}
		currScore += _score;
		// Total score never goes below zero, even after negative effects.
		currScore = Mathf.Max(0, currScore);
	}

	private int GetScore()
	{
		if (GameStageSystem.isActivityStage)
		{
			// The length bonus is applied twice: (1 + 0.1(n - 1))². With 5 balls, Floating 1 and
			// base 100, the score is ceil(100 * 1.4 * 1.4) = 196. Activity stages use 100 in place
			// of baseScore.
			return Mathf.CeilToInt((100.0f * setting.Floating * (1.0f + (m_AllConnectBalls.Count - 1) * 0.1f) * (1.0f + (m_AllConnectBalls.Count - 1) * 0.1f)));
		}
		else
        	return Mathf.CeilToInt((baseScore * setting.Floating * (1.0f + (m_AllConnectBalls.Count - 1) * 0.1f) * (1.0f + (m_AllConnectBalls.Count - 1) * 0.1f)));
	}

	void ResetOpera()
	{
		m_Operable = true;
		m_GetEffectCount = 0;
	}

	protected override void Update()
	{
		base.Update();

		if (!isPlaying)
		{
			return;
		}

		if (isPause)
		{
			return;
		}

		// On timeout, TimeOut runs and the chain, lines and combo are dropped; the clock stops
		// decreasing once at or below zero.
		if (currSec <= 0.0f)
		{
			TimeOut();
			m_AllConnectBalls = null;
			ClearLine();
			uiManager.ComboSwitch(false, new Vector3());
		}

		if (currSec > 0.0f)
		{
			currSec -= Time.deltaTime;
		}

		if (uiManager != null)
		{
			uiManager.SetCurrSec(currSec);
		}
		else
		{
			SWDApplication.UniWarningDebug("未設置介面管理參照實例!");
		}

		// 特殊球反向移動
		for (int _Column = 0; _Column < allColumns.Length; _Column++)
		{
			// Every frame each column runs its effect-ball reverse movement, receiving the
			// callbacks for any balls it creates.
			allColumns[_Column].EffectReciprocal(OnPressBall, OnDragEnterBall, OnDragExitBall);
		}

		if (m_CurrMultipleTime > 0.0f)
		{

			// Once the multiplier time runs out, scoring returns to 1.0.
			m_CurrMultipleTime -= Time.deltaTime;
			if (m_CurrMultipleTime <= 0.0f)
			{

				m_CurrMultiple = 1.0f;
			}
		}

	}
	// 初始化特效球資訊取得
	void SetInitEffectBallData()
	{
		// Positive entries are added first, then negative ones, each with its level count and
		// time. Every position is drawn against the entries already listed, so no two share a
		// cell.
		m_InitEffectBalls = new List<InitEffectLineBallData>();
		for (int _i = 0; _i < m_CurrLevelData.initPositiveCound; _i++)
		{
			InitEffectLineBallData _d = new InitEffectLineBallData();
			_d.kind = EBubbleCrushKind.P_EffectVall;
			_d.time = m_CurrLevelData.initPositiveTime;
			_d.position = GetInitEffectBallPosition(m_InitEffectBalls);
			m_InitEffectBalls.Add(_d);

		}
		for (int _i = 0; _i < m_CurrLevelData.initNegativeCound; _i++)
		{
			InitEffectLineBallData _d = new InitEffectLineBallData();
			_d.kind = EBubbleCrushKind.N_EffectVall;
			_d.time = m_CurrLevelData.initNegativeTime;
			_d.position = GetInitEffectBallPosition(m_InitEffectBalls);
			m_InitEffectBalls.Add(_d);
		}
	}
	Vector2 GetInitEffectBallPosition(List<InitEffectLineBallData> already)
	{
		if (already == null)
		{
			// Random.Range with ints excludes the upper bound, so positions span columns 0 to
			// width - 1 and rows 0 to height - 1.
			return new Vector2(UnityEngine.Random.Range(0, GetWidth()), UnityEngine.Random.Range(0, GetHeight()));
		}
		Vector2 _temp = Vector2.zero;
		while(true)
		{
			// Rerolls until no earlier entry has the same truncated column and row.
			_temp = new Vector2(UnityEngine.Random.Range(0, GetWidth()), UnityEngine.Random.Range(0, GetHeight()));

			bool _s = false;

			for (int _i = 0; _i < already.Count; _i++)
			{
				if ((int)already[_i].position.x == (int)_temp.x)
				{
					if ((int)already[_i].position.y == (int)_temp.y)
					{
						_s = true;
					}
				}
			}
			if (!_s)
			{
				return _temp;
			}
		}
	}

	public void CheckLine()
	{
		// Chains of zero or one ball only refresh focus.
		if (m_AllConnectBalls == null || m_AllConnectBalls.Count <= 1)
		{
			SetFocus();
			return;
		}

		// The colour reference is ball 1 after a Props starter, otherwise ball 0. Any later ball
		// that is not a Score ball or has a different number drops the whole chain and its lines.
		bool _special = m_AllConnectBalls[0].ballType == EDreamBubbleBallType.Props? true : false;

		int _ballNumber = 0;
		switch (_special)
		{
		case true:
			_ballNumber = m_AllConnectBalls[1].Number;
			break;
		case false:
			_ballNumber = m_AllConnectBalls[0].Number;
			break;
		default:
			break;
		}

		for (int _i = 1; _i < m_AllConnectBalls.Count; _i++)
		{
			if (m_AllConnectBalls[_i].ballType != EDreamBubbleBallType.Score)
			{
				ClearAllConnect();
				break;
			}
			if (m_AllConnectBalls[_i].Number != _ballNumber)
			{
				ClearAllConnect();
				break;
			}
		}

		SetFocus();

	}

	private void ClearAllConnect()
	{
		ClearLine();
		m_AllConnectBalls.Clear();
	}
    #region 遞減值計算法
    public int GetWidth()
    {
        if (m_CurrLevelData != null)
        {
            // Level width is clamped to 1..7, with 7 used when no level data is loaded.
            return Mathf.Clamp(m_CurrLevelData.rangeWidth, 1, 7);
        }
        return 7;
    }
    public int GetHeight()
    {
        if (m_CurrLevelData != null)
        {
            // Level height is clamped to 1..5, with 5 used when no level data is loaded.
            return Mathf.Clamp(m_CurrLevelData.rangeHeight, 1, 5);
        }
        return 5;
    }
    #endregion
    private void Teaching()
    { 
    }
}
