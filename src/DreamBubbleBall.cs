using UnityEngine;

/// <summary>
/// 夢幻泡泡小球
/// </summary>
[AddComponentMenu("GameStage/DreamBubbleBall")]
public class DreamBubbleBall : MonoBehaviour
{
    /// <summary>
    /// onDamage
    /// </summary>
    /// <param name="ball"></param>
    public delegate void OnEventHandler(DreamBubbleBall ball);

    private const int BALL_SMALLEST_SIZE = 88;
    private const int BALL_BASE_SIZE = 110;

    /// <summary>
    /// 球類型
    /// </summary>
    [SerializeField]
    private EDreamBubbleBallType ballType;
    /// <summary>
    /// 參數
    /// </summary>
    [SerializeField]
    private int parameter;
    /// <summary>
    /// 週期下限
    /// </summary>
    [SerializeField]
    private float periodFloor;
    /// <summary>
    /// 週期上限
    /// </summary>
    [SerializeField]
    private float periodCeil;
    /// <summary>
    /// 次數下限
    /// </summary>
    [SerializeField]
    private int timesFloor = 1;
    /// <summary>
    /// 次數上限
    /// </summary>
    [SerializeField]
    private int timesCeil = 1;
    /// <summary>
    /// 次數標籤
    /// </summary>
    [SerializeField]
    private UILabel uiLabTimes;
    [SerializeField]
    private UISprite uiSprICON;
    [SerializeField]
    private UISprite m_UISprBallTexture;
    /// <summary>
    /// 可操作
    /// </summary>
    private bool operable;
    private bool reciprocal;
    /// <summary>
    /// 次數
    /// </summary>
    private int currTimes;

    private CameraPathBezierAnimator m_CamPath;
    /// <summary>
    /// onDamage event
    /// </summary>
    public OnEventHandler onDamage;
    /// <summary>
    /// onTimeOut event
    /// </summary>
    public OnEventHandler onTimeOut;
    /// <summary>
    /// 類別
    /// </summary>
    public EDreamBubbleBallType BallType { get { return ballType; } }
    /// <summary>
    /// guid
    /// </summary>
    public int Guid { get {
            // The meaning of parameter depends on ballType: a guid for Score, seconds for Second,
            // an effect or props value for Props.
            if (ballType == EDreamBubbleBallType.Score)
                return parameter;
            return 0;
        }
    }
    /// <summary>
    /// second
    /// </summary>
    public int Second { get {
            if (ballType == EDreamBubbleBallType.Second)
                return parameter;
            return 0;
        }
    }
    /// <summary>
    /// 效果類型
    /// </summary>
    public EGameEffectType effectType { get {
            if (ballType == EDreamBubbleBallType.Props)
                return (EGameEffectType)parameter;
            return EGameEffectType.Posttive_2_AddScore;
        }
    }
    public EDreamBubblePropsType propsType { get {
            if (ballType == EDreamBubbleBallType.Props)
                return (EDreamBubblePropsType)parameter;
            return EDreamBubblePropsType.Hammer;
        }
    }
    /// <summary>
    /// 週期下限
    /// </summary>
    public float PeriodFloor { get {
            // Returns the smaller of the two, so Random.Range in CreateNewData always gets an
            // ordered pair.
            return ((periodFloor < periodCeil) ? (periodFloor) : (periodCeil));
        } }
    /// <summary>
    /// 週期上限
    /// </summary>
    public float PeriodCeil { get { return periodCeil; } }
    /// <summary>
    /// 次數下限
    /// </summary>
    public int TimesFloor { get {
            return ((timesFloor < timesCeil) ? (timesFloor) : (timesCeil));
        } }
    /// <summary>
    /// 次數上限
    /// </summary>
    public int TimesCeil { get { return timesCeil; } }
    /// <summary>
    /// 目前週期
    /// </summary>
    public float currPeriod { get; set; }
    /// <summary>
    /// 延遲時間
    /// </summary>
    public float delayTime { get; set; }
    /// <summary>
    /// 類型
    /// </summary>
    private EGameStageType m_StageType;

    /// <summary>
    /// 建立新資料
    /// </summary>
    public void CreateNewData(int times = 1)
    {
        currPeriod = UnityEngine.Random.Range(PeriodFloor, PeriodCeil);
        currTimes = times;
        SetTimes();
    }
    /// <summary>
    /// 設置次數
    /// </summary>
    private void SetTimes()
    {
        if (uiLabTimes == null)
            return;
        switch (ballType)
        {
            case EDreamBubbleBallType.Score:
                uiLabTimes.text = currTimes.ToString();
                break;
            case EDreamBubbleBallType.Second:
                uiLabTimes.text = Second.ToString() + "Sec";
                break;
            case EDreamBubbleBallType.Props:
                uiLabTimes.text = currTimes.ToString();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 設置編號
    /// </summary>
    /// <param name="number"></param>
    /// <param name="sprName"></param>
    /// <param name="uiAt"></param>
    public void SetNumber(int number, string sprName, UIAtlas uiAt)
    {
        if (ballType != EDreamBubbleBallType.Score)
            return;
        parameter = number;
        if (uiSprICON != null)
        {
            uiSprICON.atlas = uiAt;
            // Set sprite name to ball after loaded Sence completed.
            uiSprICON.spriteName = sprName;
        }
    }
    /// <summary>
    /// 設置編號
    /// </summary>
    /// <param name="number"></param>
    public void SetNumber(int number)
    {
        if (ballType != EDreamBubbleBallType.Score)
            return;
        parameter = number;
    }
    /// <summary>
    /// 操作開關
    /// </summary>
    public void OperaSwitch(bool sw)
    {
        operable = sw;
    }
    /// <summary>
    /// 倒數開關
    /// </summary>
    /// <param name="sw"></param>
    public void ReciprocalSwitch(bool sw)
    {
        reciprocal = sw;
    }
    /// <summary>
    /// 設置目前次數
    /// </summary>
    /// <param name="times"></param>
    public void SetCurrTimes(int times = 1)
    {
        currTimes = times;
        SetTimes();
    }
    /// <summary>
    /// 倒數
    /// </summary>
    public void Reciprocal()
    {
        if (!reciprocal)
            return;
        // While reciprocal is on and the period is at or below zero, OnTimeOut fires every frame
        // until the caller switches it off.
        if (currPeriod <= 0)
        {
            OnTimeOut();
        }
        currPeriod -= Time.deltaTime;
    }
    /// <summary>
    /// 砸下
    /// </summary>
    public void OnPress(bool isDown)                           //改為在 Press 觸發
    {
        if (!isDown)
            return;
        if (!operable)
            return;
        // Each press removes one count. onDamage fires on the press that reaches zero, and on any
        // later press while the ball is still operable.
        currTimes--;
        SetTimes();
        if(currTimes <= 0)
        {
            onDamage?.Invoke(this);
        }
        if (m_StageType == EGameStageType.OnslaughtBubble)
            SetSize();
    }
    /// <summary>
    /// 倒數結束
    /// </summary>
    private void OnTimeOut()
    {
        if(onTimeOut != null)
        {
            onTimeOut(this);
        }
    }
    /// <summary>
    /// 設置深度
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth(int depth)
    {
        // The icon sits one depth below the count label so the number draws on top.
        if (uiSprICON != null)
            uiSprICON.depth = depth - 1;
        if (uiLabTimes != null)
            uiLabTimes.depth = depth;
    }
    /// <summary>
    /// 設置攝影機路徑
    /// </summary>
    /// <param name="camPath"></param>
    public void SetCameraPath(CameraPathBezierAnimator camPath)
    {
        m_CamPath = camPath;
    }
    /// <summary>
    /// 毀滅
    /// </summary>
    private void OnDestroy()
    {
        // The assigned path object is destroyed together with this ball, on disable as well as on
        // destroy.
        if (m_CamPath != null)
            Destroy(m_CamPath.gameObject);
    }
    private void OnDisable()
    {
        if (m_CamPath != null)
            Destroy(m_CamPath.gameObject);
    }
    /// <summary>
    /// 攝影機路徑結束
    /// </summary>
    public void OnPathEnd()
    {
        if (onTimeOut != null)
        {
            onTimeOut(this);
        }
    }
    /// <summary>
    /// 設置圖集
    /// </summary>
    /// <param name="_atlas"></param>
    public void SetAtlas(UIAtlas _atlas)
    {
        if(m_UISprBallTexture!=null && _atlas != null)
        {
            m_UISprBallTexture.atlas = _atlas;
        }
    }

    /// <summary>
    /// 設置類型
    /// </summary>
    /// <param name="stageType"></param>
    public void SetStageType(EGameStageType stageType)
    {
        m_StageType = stageType;
        if (m_StageType == EGameStageType.OnslaughtBubble)
            SetSize();
        else
            ResetSize();
    }
    /// <summary>
    /// 設置大小
    /// </summary>
    private void SetSize()
    {
        if (ballType != EDreamBubbleBallType.Score)
            return;
        if (uiSprICON == null)
            return;
        //設置icon的大小
        var size = 88 + 44 / 2 * (currTimes - 1);
        uiSprICON.width = size;
        uiSprICON.height = size;
    }
    /// <summary>
    /// 重設大小
    /// </summary>
    private void ResetSize()
    {
        if (uiSprICON == null)
            return;
        //設置icon的大小
        uiSprICON.width = BALL_BASE_SIZE;
        uiSprICON.height = BALL_BASE_SIZE;
    }
}
