/*
 * A ball that tweens from a road's start position and scale to its target over a set time and
 * reports events back through three callbacks. A press while playing reports the ball and its road
 * through the get callback, then locks further presses until the passed-back ClickCheckFinish
 * runs. MoveFinish reports the road index through the invalid callback. Trigger enter and exit
 * against the road's button collider report through the collider callback. BoxDisapear hides and
 * resets the ball so it can be set up again.
 */
using UnityEngine;

public class MusicBall : MonoBehaviour {
    [SerializeField]
    private UISprite m_BallSprite;

    [SerializeField]
    private UISprite m_ReflectionSprite;

    private MusicSystem.Ball_Type e_BallType;

    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector3 m_StartPos;

    /// <summary>
    /// 初始大小
    /// </summary>
    private Vector3 m_StartScale;

    /// <summary>
    /// 目標位置
    /// </summary>
    private Vector3 m_TargePos;

    /// <summary>
    /// 目標大小
    /// </summary>
    private Vector3 m_TargeScale;

    /// <summary>
    /// 是否在執行
    /// </summary>
    private bool m_IsPlaying;
    
    /// <summary>
    /// 是否已有被點擊
    /// </summary>
    private bool m_IsClick;

    /// <summary>
    /// 路線
    /// </summary>
    private MusicRoad m_CurrRoad;

    /// <summary>
    /// 移動速度
    /// </summary>
    private float m_Speed;

    /// <summary>
    /// 玩家碰觸感應圈的名稱
    /// </summary>
    private string m_RoadBtnName; 
    
    /// <summary>
    /// 歌曲盤子的編號
    /// </summary>
    private int m_RoadIndex;

    /// <summary>
    /// 位置tween
    /// </summary>
    private TweenPosition m_TweenPos;
    /// <summary>
    /// 大小tween
    /// </summary>
    private TweenScale m_TweenScale;

    /// <summary>
    /// 獲得球...miss
    /// </summary>
    private event Callback<MusicBall, MusicRoad, Callback> m_OnGet;
    /// <summary>
    /// 檢查球....失效
    /// </summary>
    private event Callback<MusicBall, int> m_OnInvalid;
    /// <summary>
    /// 玩家碰觸感測區
    /// </summary>
    private event Callback<string, MusicBall, bool> m_OnCollider;

    public MusicSystem.Ball_Type BallType
    {
        get
        {
            return e_BallType;
        }
    }

    public int depth
    {
        get
        {
            if (m_BallSprite != null)
                return m_BallSprite.depth;
            return 0;
        }
        set
        {
            // Fetches the UISprite on this same object when none is assigned. The getter returns 0
            // when there is no sprite.
            if (m_BallSprite == null)
                m_BallSprite = GetComponent<UISprite>();

            if (m_BallSprite != null)
                m_BallSprite.depth = value;
        }
    }

    /// <summary>
    /// 用於設定位置大小
    /// </summary>
    /// <param name="iRoadData"></param>
    public void SetBornPosScale(MusicRoad.RoadSttingData iRoadData, int iIndex, float iSpeed, string iRoadBtnName, Callback iCallBack = null)
    {
        // A null road keeps the positions and scales from the previous setup, which are then
        // reapplied.
        if (iRoadData != null)
        {
            m_StartPos = iRoadData.m_BallStartPos;
            m_StartScale = iRoadData.m_BallStartScale;

            m_TargePos = iRoadData.m_TargetPos;
            m_TargeScale = iRoadData.m_TargetScale;
        }

        if (m_TweenScale == null)
            m_TweenScale = GetComponent<TweenScale>();
        if (m_TweenPos == null)
            m_TweenPos = GetComponent<TweenPosition>();

        transform.localPosition = m_StartPos;
        transform.localScale = m_StartScale;

        m_RoadBtnName = iRoadBtnName;
        m_RoadIndex = iIndex;
        // Despite its name, this value becomes the tween duration in seconds, so a larger value
        // means a slower ball; for example, 2 takes two seconds from start to target.
        m_Speed = iSpeed;
        TweenSet();
    }

    /// <summary>
    /// 設定Tween資訊
    /// </summary>
    private void TweenSet()
    {
        if (m_TweenPos != null)
        {
            // Rewinding before setting from and to makes a reused ball restart from its start pose
            // rather than continue an old run.
            m_TweenPos.ResetToBeginning();
            m_TweenPos.from = m_StartPos;
            m_TweenPos.to = m_TargePos;

            //速度
            m_TweenPos.duration = m_Speed;

            m_TweenPos.enabled = true;
        }

        // Unlike the position tween, this one is used without a null check, so the object needs a
        // TweenScale component.
        m_TweenScale.ResetToBeginning();
        m_TweenScale.from = m_StartScale;
        m_TweenScale.to = m_TargeScale;
        m_TweenScale.duration = m_Speed;
        m_TweenScale.enabled = true;
    }

    /// <summary>
    /// 用於設定球的種類
    /// </summary>
    /// <param name="ie_BallType"></param>
    public void BallStting(MusicSystem.Ball_Type ie_BallType, string iName)
    {
        e_BallType = ie_BallType;
        SettingSpriteName(iName);
    }

    /// <summary>
    /// 設定名稱
    /// </summary>
    /// <param name="iName"></param>
    public void SettingSpriteName(string iName)
    {
        m_BallSprite.spriteName = iName;
        m_ReflectionSprite.spriteName = iName;
    }

    /// <summary>
    /// 設定callback
    /// </summary>
    /// <param name="iOnGet"></param>
    /// <param name="iOnInvalid"></param>
    public void SetCallBack(Callback<MusicBall, MusicRoad, Callback> iOnGet, Callback<MusicBall, int> iOnInvalid, Callback<string, MusicBall, bool> iOnCollider)
    {
        m_OnGet = iOnGet;
        m_OnInvalid = iOnInvalid;
        m_OnCollider = iOnCollider;
    }

    /// <summary>
    /// 停止歌曲
    /// </summary>
    public void Stop()
    {
        // Disabling the tweens halts them where they are. Play enables them again to continue, and
        // m_IsPlaying controls whether presses are accepted.
        if (m_TweenPos != null)
            m_TweenPos.enabled = false;

        if (m_TweenScale != null)
            m_TweenScale.enabled = false;

        m_IsPlaying = false;
    }

    public void Play()
    {
        if (m_TweenPos != null)
            m_TweenPos.enabled = true;

        if (m_TweenScale != null)
            m_TweenScale.enabled = true;

        m_IsPlaying = true;
    }

    /// <summary>
    /// 點擊Ball
    /// </summary>
    public void OnPressBall(MusicRoad iRoad)
    {
        if (!m_IsPlaying)
            return;

        // Ignores repeat presses while an earlier one is still being checked.
        if (m_IsClick)
            return;

        m_CurrRoad = iRoad;

        if (m_CurrRoad == null)
            return;

        if (m_OnGet != null)
        {
            // The lock is set before calling out, so presses that arrive during the check are
            // dropped. Without a get callback no lock is taken and the press has no effect.
            m_IsClick = true;
            m_OnGet(this, m_CurrRoad, ClickCheckFinish);
        }
    }

    public void ClickCheckFinish()
    {
        m_IsClick = false;
    }

    /// <summary>
    /// 消失並且將Item歸位
    /// </summary>
    public void BoxDisapear()
    {
        // Clears the click lock and restores the start pose, so the hidden ball is ready for the
        // next SetBornPosScale.
        m_IsClick = false;
        gameObject.SetActive(false);
        transform.localPosition = m_StartPos;
        transform.localScale = m_StartScale;
        Stop();
    }

    public bool IsOnEnable()
    {
        // Reports the playing flag set by Play and Stop, not whether the GameObject is active.
        return m_IsPlaying;
    }

    /// <summary>
    /// 移動到底部
    /// </summary>
    public void MoveFinish(object iObj)
    {
        if (m_OnInvalid != null)
            m_OnInvalid(this, m_RoadIndex);
    }

    /// <summary>
    /// 用於子物件互動......彈跳動畫
    /// </summary>
    private void OnTriggerEnter(Collider iCollider)
    {
        if (string.IsNullOrEmpty(m_RoadBtnName))
            return;

        // Any collider whose name contains the road button name counts. Entering reports false and
        // leaving reports true as the last argument.
        if (iCollider.name.Contains(m_RoadBtnName))
        {
            if (m_OnCollider != null)
                m_OnCollider(m_RoadBtnName, this, false);
        }
    }

    private void OnTriggerExit(Collider iCollider)
    {
        if (string.IsNullOrEmpty(m_RoadBtnName))
            return;

        if (iCollider.name.Contains(m_RoadBtnName))
        {
            if (m_OnCollider != null)
                m_OnCollider(m_RoadBtnName, this, true);
        }
    }
}
