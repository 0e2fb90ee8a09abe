/*
 * Runs one round of a tap-the-ball rhythm minigame. Initial builds a shuffled pool of ball records
 * from the level data. GetBall deals them out in random-sized batches. ScoreCount turns each tap
 * into score and updates combo, double or half buffs, and rainbow mode. SystemUpdate runs from
 * Update only while Playing and not paused. It counts down those timers and reports to the UI
 * through the optional delegates passed to SetDelegate. GameFinish or GameFinished ends the round,
 * and the UI close callback then reports the result and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;  

public class MusicSystem : IGameSystem 
{
  /// <summary>
  /// Update and IsOperating act only in Playing. In Timeout, OnPause is also ignored.
  /// </summary>
  private enum EStage 
  {
    // 倒數中. 
    Countdown, 
    // 遊戲中. 
    Playing, 
    // 結束中. 
    Timeout, 
  }

  public enum Ball_Type
  {
    Normal,
    GarbleBall, // 異物
    HalfBall,   // 分
    DoubleBall, // 倍
    RainbowBall, // 彩虹
    Max
  }

  public enum Score_Type
  {
    Normal, // 正常分數
    Half,   // 半分數
    Double, // 二倍分數
    Max
  }

  public enum Click_Type
  {
    Perfect,   // 完美
    OK,        // 普通
    Max
  }

  /// <summary>
  /// One ball in the pool or in a dealt batch, with its type and the sprite name chosen when it was
  /// created.
  /// </summary>
  public class BallData 
  {
    public string m_SpriteName;
    public Ball_Type e_BallType;
  }

  private EStage                    m_CurrStage;

  private S_NoticeGame2LevelData_Tmp m_Tmp;
  /// <summary>
  /// Grows on Normal and Double hits. It is reset by Garble, Half and out-of-rainbow Rainbow hits,
  /// by the combo timer, by the end of rainbow mode and by OnInvalid.
  /// </summary>
  private int                       m_Combo;
  private Score_Type                e_ScoreType;

  private List<BallData>            m_BallList;

  /// <summary>
  /// Once true, GetBall returns null for the rest of the round.
  /// </summary>
  private bool                      m_IsNotBall;
  
  public bool IsNotBall { get { return m_IsNotBall; } }

  private bool                      m_IsSuccess;

  [SerializeField]
  private string[] m_NormalBallNames;
  [SerializeField]
  private string[] m_GarbleBallNames;
  [SerializeField]
  private string   m_DoubleName;
  [SerializeField]
  private string   m_HalfName;
  [SerializeField]
  private string   m_RainbowName;

  /// <summary>
  /// UI callbacks. Each one is optional and is invoked only when it is non-null.
  /// </summary>
  public delegate void OnStartRainbow( float iTime );
  public delegate void OnComboCountShow( int iCombo );
  public delegate void OnRainbowCountTime( float iTime );
  public delegate void OnEffectStart( string iSpriteName, float iTime );
  public delegate void OnEffectCountTime( float iTime );
  public delegate void OnReduceLife();
  public delegate void OnShowBall( int iBallNumber );

  private OnStartRainbow m_OnStartRainbow;
  private OnComboCountShow m_OnComboCountShow;
  private OnRainbowCountTime m_OnRainbowCountTime;
  private OnEffectStart m_OnEffectStart;
  private OnEffectCountTime m_OnEffectCountTime;
  private OnReduceLife m_OnReduceLife;
  private OnShowBall m_OnShowBall;

  /// <summary>
  /// Fixed-period reset timer that a hit never refreshes. It starts at zero, so the first
  /// SystemUpdate clears the combo and loads MusicComboTime.
  /// </summary>
  private float m_ComboTime;
  private float m_RainbowTime;
  private bool  m_IsRainbowTime;

  private float m_BuffTime;
  private bool  m_IsBuffTime;

  /// <summary>
  /// Starts at zero, so the first SystemUpdate reports the ball count at once.
  /// </summary>
  private float m_ShowBallTime;

  private float m_DeltaTime;
  
  public override bool IsOperating()
  {
    return m_CurrStage == EStage.Playing && 
           !m_IsPause;
  }

  public override void OnPause()
  {
    if( m_CurrStage == EStage.Timeout )
    {
      return;
    }

    m_IsPause = true;

    if (m_UIManager != null)
    {
      m_UIManager.Pause();
    }
  }

  public override void ReadyPlay()
  {
    m_CurrStage = EStage.Playing;

    m_UIManager.Play();
  }

  /// <summary>
  /// The stage switches to Timeout first, which stops Update and blocks OnPause. The result is
  /// reported only after the UI finishes closing.
  /// </summary>
  public override void GameFinished( bool isSuccess )
  {
    m_IsSuccess = isSuccess;
    m_CurrStage = EStage.Timeout;

    m_UIManager.PlayEndUI( isSuccess );
    m_UIManager.CloseUI( OnCloseUIFinished );
  }

  /// <summary>
  /// Sends the UI evaluation, the score, the result and the level data to the finish handler, then
  /// destroys this object.
  /// </summary>
  private void OnCloseUIFinished()
  {
    if( this.m_OnFinished != null )
    {
      m_OnFinished( m_UIManager.GetEvaluation(), playerScore, m_IsSuccess, m_UIManager.GetLevelData() );
    }

    Destroy( this.gameObject );
  }

  public override void Update()
  {
    if( m_IsPause )
    {
      return;
    }
    
    if( m_CurrStage != EStage.Playing )
    {
      return;
    }

    SystemUpdate();

    if (m_UIManager != null)
    {
      m_UIManager.SystemUpdate();
    }
  }

  /// <summary>
  /// A missing notice or level record ends the round as a failure straight away, and the pool stays
  /// null.
  /// </summary>
  protected override void Initial( int noticeGUID )
  {
    S_Notice_Tmp notice = GameDataDB.NoticeDB.GetData( noticeGUID );
    
    if (notice == null)
    { 
      GameFinished( false );
      return;
    }

    m_Tmp = GameDataDB.NoticeGame2LevelDataDB.GetData( notice.StageID );
    
    // 防呆.
    if( m_Tmp == null )
    {
      GameFinished( false );
      return;
    }

    m_IsBuffTime = false;
    m_IsRainbowTime = false;
    e_ScoreType = Score_Type.Normal;
    m_IsNotBall = false;

    m_BallList = new List<BallData>();

    // Builds the pool from the per-type counts. For example, MusicBallTotal 3 and GarbleBallTotal
    // 1 give four records before the shuffle.
    for (int i = 0; i < m_Tmp.MusicBallTotal; ++i)
    {
      BallData iData = new BallData();
      iData.e_BallType = Ball_Type.Normal;
      iData.m_SpriteName = SetBallColorProbability( Ball_Type.Normal );
      m_BallList.Add( iData );
    }

    for (int i = 0; i < m_Tmp.GarbleBallTotal; ++i)
    {
      BallData iData = new BallData();
      iData.e_BallType = Ball_Type.GarbleBall;
      iData.m_SpriteName = SetBallColorProbability( Ball_Type.GarbleBall );
      m_BallList.Add( iData );
    }

    for (int i = 0; i < m_Tmp.DoubleBallTotal; ++i)
    {
      BallData iData = new BallData();
      iData.e_BallType = Ball_Type.DoubleBall;
      iData.m_SpriteName = SetBallColorProbability( Ball_Type.DoubleBall );
      m_BallList.Add( iData );
    }

    for (int i = 0; i < m_Tmp.HalfBallTotal; ++i)
    {
      BallData iData = new BallData();
      iData.e_BallType = Ball_Type.HalfBall;
      iData.m_SpriteName = SetBallColorProbability( Ball_Type.HalfBall );
      m_BallList.Add( iData );
    }

    System.Random iRand = new System.Random();

    // Swaps each position with a randomly drawn position so the types are mixed.
    for (int i = 0; i < m_BallList.Count; ++i)
    {
      Swap( i, iRand.Next(0, m_BallList.Count-1) );
    }
  }

  /// <summary>
  /// Balls not yet dealt. Returns 0 before Initial has built the pool.
  /// </summary>
  public int GetBallNumber()
  {
    if (m_BallList == null)
    {
      return 0;
    }

    return m_BallList.Count;
  }

  private void Swap(int iA, int iB)
  {
    BallData iTemp = m_BallList[iA];
    m_BallList[iA] = m_BallList[iB];
    m_BallList[iB] = iTemp;
  }
    
  /// <summary>
  /// Replaces all seven callbacks at once. Passing null turns that notification off.
  /// </summary>
  public void SetDelegate( OnStartRainbow iStartRainbow,
                           OnEffectStart iEffectStart,
                           OnEffectCountTime iEffectCountTime,
                           OnRainbowCountTime iRainbowCountTime,
                           OnComboCountShow iComboCountShow, 
                           OnReduceLife iReduceLife, 
                           OnShowBall iShowBall )
  {
    m_OnStartRainbow = iStartRainbow;
    m_OnEffectStart = iEffectStart;
    m_OnEffectCountTime = iEffectCountTime;
    m_OnRainbowCountTime = iRainbowCountTime;
    m_OnComboCountShow = iComboCountShow;
    m_OnReduceLife = iReduceLife;
    m_OnShowBall = iShowBall;
  }

  /// <summary>
  /// Returns the three grade thresholds in the same order Evaluation checks them, or null when the
  /// level record is missing.
  /// </summary>
  public int[] ScoreSetting()
  {
    if (m_Tmp == null)
    {
      return null;
    }

    return new int[]{ m_Tmp.MusicGrade_1, m_Tmp.MusicGrade_2, m_Tmp.MusicGrade_3 };
  }

  /// <summary>
  /// Normal and Garble pick a sprite from their arrays using a Random.Range index. Double, Half and
  /// Rainbow use fixed names. Any other type gets an empty string.
  /// </summary>
  public string SetBallColorProbability( Ball_Type ie_BallType )
  {
    int iIndex = 0;
    string iBallName = string.Empty;
        
    if (ie_BallType == Ball_Type.Normal) 
    {
      iIndex = Random.Range( 0, m_NormalBallNames.Length - 1);
      iBallName = m_NormalBallNames[ iIndex ];
    }
    else if (ie_BallType == Ball_Type.GarbleBall)
    {
      iIndex = Random.Range( 0, m_GarbleBallNames.Length - 1);
      iBallName = m_GarbleBallNames[ iIndex ];
    }
    else if (ie_BallType == Ball_Type.DoubleBall)
    {
      iBallName = m_DoubleName;
    }
    else if (ie_BallType == Ball_Type.HalfBall)
    {
      iBallName = m_HalfName;
    }
    else if (ie_BallType == Ball_Type.RainbowBall)
    {
      iBallName = m_RainbowName;
    }

    return iBallName;
  }

  /// <summary>
  /// Deals a batch of 1 to MusicShowLimit balls as drawn by Random.Range. Outside rainbow time, the
  /// batch is taken from the pool. The call that empties the pool still returns its batch but sets
  /// m_IsNotBall, so later calls return null.
  /// </summary>
  public List<BallData> GetBall()
  {
    if (m_IsNotBall)
    {
      return null;
    }

    if (m_BallList == null)
    {
      m_IsNotBall = true;
      return null;
    }

    int iThowTotal = Random.Range( 1, m_Tmp.MusicShowLimit );

    List<BallData> iBallList = new List<BallData>();

    if (!m_IsRainbowTime)
    {
      for (int iTotal = 0; iTotal < iThowTotal; ++iTotal)
      {   
        // The pool shrinks as balls are taken, so indices past its end are skipped and a batch can
        // hold fewer than iThowTotal balls.
        if (iTotal > m_BallList.Count - 1)
        {
          continue;
        }

        iBallList.Add( m_BallList[iTotal] );
        m_BallList.RemoveAt( iTotal );
      }
    }
    else 
    {
      // During rainbow time, new rainbow balls are made and the pool is not touched, but the check
      // below still tests the pool.
      for (int iTotal = 0; iTotal < iThowTotal; ++iTotal)
      {    
        BallData iData = new BallData();
        iData.e_BallType = Ball_Type.RainbowBall;
        iData.m_SpriteName = SetBallColorProbability( Ball_Type.RainbowBall );
        iBallList.Add( iData );
      }
    }

    if (m_BallList.Count == 0)
    {
      m_IsNotBall = true;
    }

    return iBallList;
  }

  /// <summary>
  /// In rainbow time, every tap scores value, rainbow bonus and perfect bonus, then the buff
  /// applies, and combo is left alone. Otherwise the ball type decides. For example, a perfect
  /// Normal hit with value 10, perfect 5, combo bonus 3 and Double active scores (10+5+3)*2 = 36.
  /// </summary>
  public int ScoreCount( Click_Type ie_ClickType, Ball_Type ie_BallType )
  {
    int iScore = 0;

    if (m_IsRainbowTime)
    {
      iScore += m_Tmp.MusicBallValue;

      iScore += m_Tmp.MusicBallRainbow;

      if (ie_ClickType == Click_Type.Perfect)
      {
        iScore += m_Tmp.MusicBallPerfect;
      }

      iScore = IsBuffScore( iScore );
    }
    else 
    {
      if (ie_BallType == Ball_Type.Normal)
      {
        iScore += m_Tmp.MusicBallValue;
        
        if (ie_ClickType == Click_Type.Perfect)
        {
          iScore += m_Tmp.MusicBallPerfect;
        }

        if (m_Combo > 0)
        {
          iScore += m_Tmp.MusicBallCombo;
        }

        iScore = IsBuffScore( iScore );

        ++m_Combo;
      }
      else if (ie_BallType == Ball_Type.DoubleBall) 
      {
        // A Double hit scores nothing itself. It starts or restarts the double buff and extends
        // the combo. A Half hit starts the half buff and breaks the combo.
        m_BuffTime = m_Tmp.DoubleBallTime;
        e_ScoreType = Score_Type.Double;
        StartEffectTime();
        ++m_Combo;
      }
      else if (ie_BallType == Ball_Type.GarbleBall) 
      {
        // Returns a negative score, asks for a life loss and breaks the combo.
        iScore -= m_Tmp.GarbleBallValue;
        ReduceLife();
        m_Combo = 0;
      }
      else if (ie_BallType == Ball_Type.HalfBall) 
      {
        m_BuffTime = m_Tmp.HalfBallTime;
        e_ScoreType = Score_Type.Half;
        m_Combo = 0;
        StartEffectTime();
      }
      else 
      {
        // Rainbow, or any other type, outside rainbow time scores like a rainbow tap but resets
        // the combo.
        m_Combo = 0;

        iScore += m_Tmp.MusicBallValue;

        iScore += m_Tmp.MusicBallRainbow;

        if (ie_ClickType == Click_Type.Perfect)
        {
          iScore += m_Tmp.MusicBallPerfect;
        }

        iScore = IsBuffScore( iScore );
      }

      ComboCountShow();

      // Enters rainbow mode when the combo reaches RainbowComboValue. The combo keeps its value
      // until the rainbow timer clears it.
      if (m_Combo >= m_Tmp.RainbowComboValue && !m_IsRainbowTime)
      {
        m_IsRainbowTime = true;
        m_RainbowTime = m_Tmp.RainbowTime;
        StartRainBowEffect();
      }
    }

    // Zero and negative scores are also passed on.
    AddScore( iScore );

    return iScore;
  }

  /// <summary>
  /// Half uses integer division, which truncates: a score of 15 becomes 7.
  /// </summary>
  private int IsBuffScore( int iScore )
  {
    if (m_IsBuffTime)
    {
      if (e_ScoreType == Score_Type.Double)
      {
        iScore *= 2;
      }
      else if (e_ScoreType == Score_Type.Half)
      {
        iScore = iScore / 2;
      }
    }

    return iScore;
  }

  private void StartRainBowEffect()
  {
    if (m_OnStartRainbow != null)
    {
      m_OnStartRainbow( m_RainbowTime );
    }
  }

  private void ComboCountShow()
  {
    if (m_OnComboCountShow != null)
    {
      m_OnComboCountShow( m_Combo );
    }
  }

  /// <summary>
  /// A new Double or Half overwrites the active buff, replacing its type and timer instead of
  /// stacking.
  /// </summary>
  private void StartEffectTime()
  {
    if( e_ScoreType == Score_Type.Double ||
      e_ScoreType == Score_Type.Half )
    {
      string iEffectName = e_ScoreType == Score_Type.Double ? m_DoubleName : m_HalfName;
      m_IsBuffTime = true;

      if (m_OnEffectStart != null)
      {
        m_OnEffectStart( iEffectName, m_BuffTime );
      }
    }
  }

  private void EffectCountTime( float iTime )
  {
    if (m_OnEffectCountTime != null)
    {
      m_OnEffectCountTime( iTime );
    }
  }

  private void RainbowCountTime( float iTime )
  {
    if (m_OnRainbowCountTime != null)
    {
      m_OnRainbowCountTime( iTime );
    }
  }

  private void ReduceLife()
  {
    if (m_OnReduceLife != null)
    {
      m_OnReduceLife();
    }
  }

  private void ShowBall()
  {
    if (m_OnShowBall != null)
    {
      if (m_BallList == null)
      {
        m_OnShowBall( 0 );
      }
      else
      {
        m_OnShowBall( m_BallList.Count );
      }
    }
  }

  public void OnInvalid()
  {
    m_Combo = 0;
    ComboCountShow();
  }

  /// <summary>
  /// Buff and rainbow countdowns report their remaining time each frame, and the last value
  /// reported can be zero or negative. When the rainbow timer ends, it also clears the combo.
  /// </summary>
  public void SystemUpdate()
  {
    m_DeltaTime = Time.deltaTime;

    if (m_IsBuffTime) 
    {
      m_BuffTime -= m_DeltaTime;
      EffectCountTime( m_BuffTime );

      if (m_BuffTime <= 0)
      {
        m_IsBuffTime = false;
        e_ScoreType = Score_Type.Normal;
      }
    }

    if (m_IsRainbowTime)
    {
      m_RainbowTime -= m_DeltaTime;
      RainbowCountTime( m_RainbowTime );

      if (m_RainbowTime <= 0)
      {
        m_Combo = 0;
        m_IsRainbowTime = false;
      }
    }

    m_ComboTime -= m_DeltaTime;

    if (m_ComboTime <= 0)
    {
      m_ComboTime = m_Tmp.MusicComboTime;
      m_Combo = 0;
    }

    m_ShowBallTime -= m_DeltaTime;

    // After each report, the next one is scheduled at a random delay between MusicShowTimer_Min
    // and MusicShowTimer_Max.
    if (m_ShowBallTime <= 0)
    {
      m_ShowBallTime = Random.Range( m_Tmp.MusicShowTimer_Min, m_Tmp.MusicShowTimer_Max );
      ShowBall();
    }
  }

  /// <summary>
  /// Only a life count of exactly zero ends the round as a failure. Any other value ends it as a
  /// success.
  /// </summary>
  public void GameFinish( int iLife )
  {
    if (iLife == 0)
    {
      GameFinished( false );
      return;
    }

    GameFinished( true );
  }

  public void LifeAddScore()
  {
    AddScore( m_Tmp.MusicLifeValue );
  }
  
  /// <summary>
  /// Grades are checked from highest to lowest, so the best threshold reached wins. With grades
  /// 100, 200 and 300, a score of 250 gives grade 2. Without level data the result is grade 0.
  /// </summary>
  public ENUM_GameEvaluation Evaluation()
  {
    if (m_Tmp == null)
    {
      return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
    }

    if (playerScore >= m_Tmp.MusicGrade_3 )
    {
      return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
    } 
    else if (playerScore >= m_Tmp.MusicGrade_2) 
    {
      return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
    }
    else if (playerScore >= m_Tmp.MusicGrade_1) 
    {
      return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
    }

    return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
  }
}
