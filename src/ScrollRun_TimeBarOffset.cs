/*
 * Makes the object sink in random steps: after an initial delay, it moves down by a random whole
 * amount at random intervals.
 */
using UnityEngine;

public class ScrollRun_TimeBarOffset : MonoBehaviour
{
	/// <summary>
	/// 開始移動的延遲時間
	/// </summary>
	[SerializeField]
	private float m_Delay		= 5f;

	/// <summary>
	/// 每次移動的間隔起
	/// </summary>
	[SerializeField]
	private float m_TimeCell	= 1.5f;

	/// <summary>
	/// 每次移動的間隔斷
	/// </summary>
	[SerializeField]
	private float m_TimeFloor	= 0.75f;

	/// <summary>
	/// 向下Y移動距離最大值
	/// </summary>
	[SerializeField]
	private int m_YCell = 10;

	/// <summary>
	/// 向下Y移動距離最小值
	/// </summary>
	[SerializeField]
	private int m_YFloor = 5;

	/// <summary>
	/// 間隔計時器
	/// </summary>
	private float m_Timer;

	private void Start()
	{
		// The first interval is drawn at start and only begins counting once the delay is over.
		this.m_Timer = Random.Range(this.m_TimeFloor, this.m_TimeCell);
	}

	private void Update()
	{
		this.m_Delay -= Time.deltaTime;
		// m_Delay itself is counted down, so the delay happens once for the component's life.
		if (this.m_Delay > 0f) return;

		this.m_Timer -= Time.deltaTime;
		if (this.m_Timer > 0f) return;

		// Random.Range with ints excludes the max, so with the defaults 5 and 10 each step is 5 to
		// 9 units down.
		this.transform.localPosition -= new Vector3(0, Random.Range(this.m_YFloor, this.m_YCell), 0);
		this.m_Timer = Random.Range(this.m_TimeFloor, this.m_TimeCell);
	}
}
