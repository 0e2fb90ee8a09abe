/*
 * Holds inspector-tuned values for the game: player and NPC move speeds, the NPC wait range, combo
 * limits and per-difficulty speeds and cycles. It also spawns falling boxes from two weighted
 * tables, m_PBox and m_NBox. GetPBox and GetNBox each sum the weights of entries that have a
 * prefab and draw a random point in that total. They then walk the table, subtracting weights,
 * until the point falls inside an entry, and instantiate that entry's prefab. The new box gets the
 * entry's speed plus a difficulty bonus from GetSpeedAdjust, the entry's score, and a serial
 * number from the shared m_Number counter.
 */
using UnityEngine;

public class GiftRainSetting : MonoBehaviour
{
	[SerializeField]
	private int m_MoveSpeed_Player = 10;
	public int moveSpeed_Player { get { return m_MoveSpeed_Player; } }

	[SerializeField]
	private int m_MoveSpeed_PlayerAdd = 10;
	public int moveSpeed_PlayerAdd { get { return m_MoveSpeed_PlayerAdd; } }

	[SerializeField]
	private int m_MoveSpeed_NPC = 10;
	public int moveSpeed_NPC { get { return m_MoveSpeed_NPC; } }

	[SerializeField]
	private int m_MoveSpeed_NPCAdd = 10;
	public int moveSpeed_NPCAdd { get { return m_MoveSpeed_NPCAdd; } }

	[SerializeField]
	private int m_WaitRange_NPC = 3;
	public int waitRange_NPC { get { return m_WaitRange_NPC; } }

	#region 編輯資料-掉落-正向
	/// <summary>
	/// One entry of a spawn table: weights is its chance relative to the other valid entries of the
	/// same array, and speed is the base fall speed before the difficulty bonus is added.
	/// </summary>
	[System.Serializable]
	public class BoxData
	{
		[SerializeField]
		private GiftRain_Box m_Prefab;
		public GiftRain_Box prefab { get { return m_Prefab; } }

		[SerializeField]
		private int m_Weights = 1;
		public int weights { get { return m_Weights; } }

		[SerializeField]
		private int m_Speed = 10;
		public int speed { get { return m_Speed; } }

		[SerializeField]
		private int m_Score = 50;
		public int score { get { return m_Score; } }
	}
	[SerializeField]
	private BoxData[] m_PBox;

	[SerializeField]
	private float m_PBoxCycle = 0.333f;
	public float pBoxCycle { get { return m_PBoxCycle; } }
	#endregion
	#region 編輯資料-掉落-反向
	[SerializeField]
	private BoxData[] m_NBox;
	[SerializeField]
	private float m_NBoxCycle = 0.333f;
	public float nBoxCycle { get { return m_NBoxCycle; } }
	#endregion

	#region 普通控制信息
	[SerializeField]
	private int m_ComboAdd;
	public int comboAdd { get { return m_ComboAdd; } }

	[SerializeField]
	private int m_ComboLimit;
	public int comboLimit { get { return m_ComboLimit; } }
	#endregion

	#region 困難度設定
	[SerializeField]
	private int m_Hard_1_Speed;
	public int hard_1_Speed { get { return m_Hard_1_Speed; } }

	[SerializeField]
	private int m_Hard_2_Speed;
	public int hard_2_Speed { get { return m_Hard_2_Speed; } }

	[SerializeField]
	private int m_Hard_3_Speed;
	public int hard_3_Speed { get { return m_Hard_3_Speed; } }

	[SerializeField]
	private float m_Hard_1_Cycle;
	public float hard_1_Cycle { get { return m_Hard_1_Cycle; } }

	[SerializeField]
	private float m_Hard_2_Cycle;
	public float hard_2_Cycle { get { return m_Hard_2_Cycle; } }

	[SerializeField]
	private float m_Hard_3_Cycle;
	public float hard_3_Cycle { get { return m_Hard_3_Cycle; } }
	#endregion

	[SerializeField]
	private Vector2 m_GetDiff;
	public Vector2 getDiff { get { return m_GetDiff; } }

	/// <summary>
	/// Serial number given to each spawned box and then incremented; both tables share it, so boxes
	/// from GetPBox and GetNBox form one sequence starting at 0.
	/// </summary>
	private int m_Number;

	/// <summary>
	/// Returns a new box chosen by weight from m_PBox, or null when the table is empty or no entry
	/// is chosen.
	/// </summary>
	public GiftRain_Box GetPBox(GameSpecialUIManager.EHard hard = GameSpecialUIManager.EHard.Level_1)
	{
		if (m_PBox == null || m_PBox.Length == 0)
		{
			return null;
		}

		//統計全部加權和
		int fullWeights = 0;
		// Entries with no data or no prefab are left out of the total and skipped again in the
		// selection loop, so they can never be picked.
		for (int i = 0; i < m_PBox.Length; i++)
		{
			if (m_PBox[i] == null)
			{
				continue;
			}
			if (m_PBox[i].prefab == null)
			{
				continue;
			}

			// Random.Range with int arguments excludes its maximum, so the draw below lies in 0 to
			// fullWeights - 1 and lands in exactly one entry's slice.
			fullWeights += m_PBox[i].weights;
		}

		//隨機出目標權重
		int targetWeights = UnityEngine.Random.Range(0, fullWeights);

		//找出對照權重
		for (int i = 0; i < m_PBox.Length; i++)
		{
			// Example: weights 1, 3, 2 give a total of 6 and a draw in 0..5; a draw of 2 fails the
			// first entry (2 is not below 1), drops to 1, then passes the second (1 < 3), so the
			// second entry wins 3 draws in 6.
			if (m_PBox[i] == null)
			{
				continue;
			}
			if (m_PBox[i].prefab == null)
			{
				continue;
			}

			//若在落點，創建該物
			if (targetWeights < m_PBox[i].weights)
			{
				// The chosen box's speed combines the entry's base speed with the bonus for the
				// given difficulty.
				GiftRain_Box box = Instantiate(m_PBox[i].prefab) as GiftRain_Box;
				box.SetSpeed(m_PBox[i].speed + GetSpeedAdjust(hard));
				box.SetScore(m_PBox[i].score);
				box.number = m_Number;
				m_Number++;

				return box;
			}

			//若不在落點，落差較正，已減方式往下移動要查看的對照點
			targetWeights -= m_PBox[i].weights;
		}

		// Reached when no entry is chosen, for example when every weight is zero: the draw is then
		// 0 and no entry has a weight above it.
		return null;
	}

	/// <summary>
	/// The same weighted pick as GetPBox, but over m_NBox, and it shares the m_Number counter with
	/// GetPBox.
	/// </summary>
	public GiftRain_Box GetNBox(GameSpecialUIManager.EHard hard = GameSpecialUIManager.EHard.Level_1)
	{
		if (m_NBox == null || m_NBox.Length == 0)
		{
			return null;
		}

		//統計全部加權和
		int fullWeights = 0;
		for (int i = 0; i < m_NBox.Length; i++)
		{
			if (m_NBox[i] == null)
			{
				continue;
			}
			if (m_NBox[i].prefab == null)
			{
				continue;
			}

			fullWeights += m_NBox[i].weights;
		}

		//隨機出目標權重
		int targetWeights = UnityEngine.Random.Range(0, fullWeights);

		//找出對照權重
		for (int i = 0; i < m_NBox.Length; i++)
		{
			if (m_NBox[i] == null)
			{
				continue;
			}
			if (m_NBox[i].prefab == null)
			{
				continue;
			}

			//若在落點，創建該物
			if (targetWeights < m_NBox[i].weights)
			{
				GiftRain_Box box = Instantiate(m_NBox[i].prefab) as GiftRain_Box;
				box.SetSpeed(m_NBox[i].speed + GetSpeedAdjust(hard));
				box.SetScore(m_NBox[i].score);
				box.number = m_Number;
				m_Number++;

				return box;
			}

			//若不在落點，落差較正，已減方式往下移動要查看的對照點
			targetWeights -= m_NBox[i].weights;
		}

		return null;
	}

	/// <summary>
	/// 依照設定來增加箱子速度
	/// </summary>
	private int GetSpeedAdjust(GameSpecialUIManager.EHard hard)
	{
		// Level_1 to Level_3 map to hard_1_Speed to hard_3_Speed; any other value adds nothing.
		switch (hard)
		{
			case GameSpecialUIManager.EHard.Level_1:
				return hard_1_Speed;
			case GameSpecialUIManager.EHard.Level_2:
				return hard_2_Speed;
			case GameSpecialUIManager.EHard.Level_3:
				return hard_3_Speed;
			default:
				return 0;
		}
	}
}
