using System;
using UnityEngine;

/// <summary>
/// 次數
/// </summary>
[Serializable]
public class DreamBubbleTimes
{
    /// <summary>
    /// 次數
    /// </summary>
    [SerializeField]
    private int m_Times;
    /// <summary>
    /// 權重
    /// </summary>
    [SerializeField]
    private int m_Weights;
    /// <summary>
    /// 次數
    /// </summary>
    public int times { get { return m_Times; } }
    /// <summary>
    /// 權重
    /// </summary>
    public int weights { get { return m_Weights; } }
}
/// <summary>
/// 夢幻泡泡關卡
/// </summary>
[Serializable]
public class DreamBubbleLevel : GameStageLevelBase
{
    /// <summary>
    /// 攝影機路徑庫
    /// </summary>
    [SerializeField]
    private CameraPathBezierAnimator[] m_CamPaths;

    /// <summary>
    /// 次數與權重分配
    /// </summary>
    [SerializeField]
    private DreamBubbleTimes[] m_TimesWeights;
    /// <summary>
    /// 倒數
    /// </summary>
    [SerializeField]
    private float m_Time = 15f;
    /// <summary>
    /// 範圍寬度
    /// </summary>
    [SerializeField]
    private int m_RangeWidth = 5;
    /// <summary>
    /// 範圍高度
    /// </summary>
    [SerializeField]
    private int m_RangeHeight = 5;
    /// <summary>
    /// 彩球數量
    /// </summary>
    [SerializeField]
    private int m_ColorBallCount = 3;
    /// <summary>
    /// 正面蛋數量
    /// </summary>
    [SerializeField]
    private int m_PositiveCount = 2;
    /// <summary>
    /// 負面蛋數量
    /// </summary>
    [SerializeField]
    private int m_NegativeCount = 1;
    /// <summary>
    /// 間隔:前
    /// </summary>
    [SerializeField]
    private float m_SpacingFront = 1f;
    /// <summary>
    /// 間隔:後
    /// </summary>
    [SerializeField]
    private float m_SpacingBehind = 1f;
    /// <summary>
    /// 效果時間
    /// </summary>
    [SerializeField]
    private float m_EffectTime = 5f;

    /// <summary>
    /// 倒數
    /// </summary>
    public float time { get { return m_Time; } }
    /// <summary>
    /// 範圍寬度
    /// </summary>
    public int rangeWidth { get { return m_RangeWidth; } }
    /// <summary>
    /// 範圍高度
    /// </summary>
    public int rangeHeight { get { return m_RangeHeight; } }
    /// <summary>
    /// 彩球數量
    /// </summary>
    public int colorBallCount { get { return m_ColorBallCount; } }
    /// <summary>
    /// 好的蛋數量
    /// </summary>
    public int positiveCount { get { return m_PositiveCount; } }
    /// <summary>
    /// 壞的蛋數量
    /// </summary>
    public int negativeCount { get { return m_NegativeCount; } }
    /// <summary>
    /// 間隔:前
    /// </summary>
    public float spacingFront { get { return m_SpacingFront; } }
    /// <summary>
    /// 間隔:後
    /// </summary>
    public float spacingBehind { get { return m_SpacingBehind; } }
    /// <summary>
    /// 效果時間
    /// </summary>
    public float effectTime { get { return m_EffectTime; } }
    /// <summary>
    /// 攝影機路徑庫
    /// </summary>
    public CameraPathBezierAnimator[] camPaths { get { return m_CamPaths; } }
    /// <summary>
    /// 次數與權重分配
    /// </summary>
    public DreamBubbleTimes[] timesWeights { get { return m_TimesWeights; } }

    /// <summary>
    /// 增加&減少秒數 時間
    /// </summary>
    public float effectAddLessTime { get { return m_EffectAddLessTime; } }
    /// <summary>
    /// 增加&減少積分 分數
    /// </summary>
    public int effectAddLessScore { get { return m_EffectAddLessScore; } }
    /// <summary>
    /// 積分增倍&減半 倍數
    /// </summary>
    public float effectMultiple { get { return m_EffectMultiple; } }
    /// <summary>
    /// 積分增倍&減半 時間
    /// </summary>
    public float effectMultipleTime { get { return m_EffectMultipleTime; } }

    /// <summary>
    /// 正面泡泡的數量
    /// </summary>
    public GameEffectBallSwitch[] PositiveSwitch { get { return m_PositiveSwitch; } }
    /// <summary>
    /// 負面泡泡的數量
    /// </summary>
    public GameEffectBallSwitch[] NegativeSwitch { get { return m_NegativeSwitch; } }
}
