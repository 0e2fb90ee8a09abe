#region Head

using UnityEngine;

#endregion

#region Info

/// <summary>
/// Info: 糖果國-調整計時燈位移
/// </summary>

#endregion

public class GiftRain_TimeBarOffset : MonoBehaviour
{
    /// <summary>
    /// 計時器
    /// </summary>
    private float m_Timer;

    /// <summary>
    /// Net時間堆疊
    /// </summary>
    [SerializeField]
    private float m_Delay = 5;

    #region 欄位

    /// <summary>
    /// 修正時間
    /// </summary>
    [SerializeField]
    private float m_TimeCell = 1.5f;

	/// <summary>
    /// 修正時間下限
    /// </summary>
    [SerializeField]
    private float m_TimeFloor = 0.75f;

    /// <summary>
    /// 修正Y座標
    /// </summary>
    [SerializeField]
    private int m_YCell = 10;

	/// <summary>
    /// 修正Y座標下限
    /// </summary>
	[SerializeField]
	private int m_YFloor = 5;

    #endregion
	

    private void Start()
    {
        // The first drift interval is random in [m_TimeFloor, m_TimeCell); with the defaults, 0.75
        // to 1.5 s.
        m_Timer = UnityEngine.Random.Range(m_TimeFloor, m_TimeCell);
    }


    private void Update()
    {
        // 堆疊時間減少
        m_Delay -= Time.deltaTime;

        // 堆疊時間中
        if (m_Delay > 0) { return; }

        // Nothing moves during the first m_Delay seconds. After that the bar steps at random
        // intervals.
        m_Timer -= Time.deltaTime;

        // 計時器未準時
        if (m_Timer > 0) { return; }

        // Each step moves the object down by an integer in [m_YFloor, m_YCell), because the int
        // Range overload excludes the upper bound. With the defaults that is 5 to 9 units. It
        // never moves back up.
        transform.localPosition -= new Vector3(0, UnityEngine.Random.Range(m_YFloor, m_YCell), 0);

        m_Timer = UnityEngine.Random.Range(m_TimeFloor, m_TimeCell);
    }
}
