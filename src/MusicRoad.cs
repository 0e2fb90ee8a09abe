/*
 * Models one tappable lane in the music game. Balls register with AddBall and leave with LessBall.
 * A press picks one ball by type priority, removes it from the lane and passes the press to that
 * ball. Balls can check a position against the perfect-hit band. The owner must call SystemUpdate
 * every frame to animate the break glow and to show the open effect while balls are present.
 */
using UnityEngine;
using System.Collections.Generic;  

public class MusicRoad : MonoBehaviour 
{
  /// <summary>
  /// Start and target position and scale, set in the Inspector and exposed read-only through
  /// RoadBallData.
  /// </summary>
  [System.Serializable]
  public class RoadSttingData 
  {
    public Vector3 m_BallStartPos;
    public Vector3 m_BallStartScale;

    public Vector3 m_TargetPos;
    public Vector3 m_TargetScale;
  }

  /// <summary>
  /// Button heights that ButtonChange applies while the lane is held and after it is released.
  /// </summary>
  [System.Serializable]
  public class Click_SizeData 
  {
    public int m_NormalHeight;
    public int m_PressHeight;
  }
  
  [SerializeField]
  private Click_SizeData m_ClickSize;

  [SerializeField]
  private UISprite m_Button;

  [SerializeField]
  private GameObject m_ColliderAreaObj;

  [SerializeField]
  private UISprite m_PerfectEffectAlpha;

  [SerializeField]
  private GameObject m_ClickOpenEffect;
  
  /// <summary>
  /// Upper and lower bounds of the perfect band, checked inclusively in IsClickPerfect. If Min is
  /// greater than Max, no position counts as perfect.
  /// </summary>
  [SerializeField]
  private float m_PerfactMaxRang_Y;

  [SerializeField]
  private float m_PerfactMinRang_Y;

  [SerializeField]
  private RoadSttingData m_RoadBallData;
  public RoadSttingData RoadBallData { get { return m_RoadBallData; } }

  [SerializeField]
  private AudioClip m_ClickSound;
  
  /// <summary>
  /// Set only through SettingSpeed and read by other code through Speed.
  /// </summary>
  private float m_Speed;
  public float Speed { get { return m_Speed; } }

  /// <summary>
  /// Created lazily by the first AddBall and stays null until then, so every method that reads it
  /// checks for null.
  /// </summary>
  private List<MusicBall> m_BallList;

  /// <summary>
  /// Peak alpha for the glow, and whether the glow is still rising toward that peak.
  /// </summary>
  private float m_EffectAlpha;
  private bool m_IsBrekPlay;
  
  /// <summary>
  /// Duplicates are ignored, so a ball can sit in the lane only once and be chosen only once.
  /// </summary>
  public void AddBall( MusicBall iBall )
  {
    if (m_BallList == null) 
    {
      m_BallList = new List<MusicBall>();
    }

    if (m_BallList.Contains(iBall))
    {
      return;
    }

    m_BallList.Add( iBall );
  }

  /// <summary>
  /// Does nothing if the list was never created or the ball is not in it.
  /// </summary>
  public void LessBall( MusicBall iBall )
  {
    if (m_BallList == null)
    {
      return;
    }

    if (m_BallList.Contains(iBall))
    {
      m_BallList.Remove( iBall );
    }
  }

  public void SettingSpeed( float iSpeed ) 
  {
    m_Speed = iSpeed;
  }

  public string GetColliderName()
  {
    if (m_ColliderAreaObj == null)
    {
      return null;
    }

    return m_ColliderAreaObj.name;
  }

  /// <summary>
  /// Switches every ball now in the lane to a rainbow ball with the given sprite name.
  /// </summary>
  public void RainbowTime( string iRainbowName )
  {
    if (m_BallList != null)
    {
      for (int i = 0; i < m_BallList.Count; ++i)
      {
        m_BallList[i].BallStting( MusicSystem.Ball_Type.RainbowBall, iRainbowName );
      }
    }
  }

  private void ButtonChange( bool iIsPress )
  {
    if (iIsPress)
    {
      m_Button.height = m_ClickSize.m_PressHeight;
    }
    else 
    {
      m_Button.height = m_ClickSize.m_NormalHeight;
    }
  }

  /// <summary>
  /// The button height follows both press and release, but only a press goes on to choose a ball.
  /// </summary>
  private void OnPress(bool isPressed)
  {
    ButtonChange( isPressed );

    if (!isPressed)
    {
      return;
    }

    if (m_BallList == null || m_BallList.Count == 0)
    {
      return;
    }

    // Balls are scanned in list order. The first ball that is neither Garble nor Half is taken at
    // once. Garble and Half balls are only remembered, so they are picked only when no other kind
    // is present, and then the last one wins. For example, [Garble, Half, Normal] picks Normal,
    // and [Garble, Half] picks Half.
    MusicBall iTargetBall = null;

    for (int iBallIndex = 0; iBallIndex < m_BallList.Count; ++iBallIndex)
    {
      if (m_BallList[iBallIndex] == null) 
      {
        continue;
      }
      
      if (m_BallList[iBallIndex].BallType == MusicSystem.Ball_Type.GarbleBall ||
          m_BallList[iBallIndex].BallType == MusicSystem.Ball_Type.HalfBall)  
      {
        iTargetBall = m_BallList[iBallIndex];
      }
      else
      { 
        iTargetBall = m_BallList[iBallIndex];
        break;
      }
    }

    if (iTargetBall != null)
    {
      // The ball is removed before its handler runs, so a later press cannot pick it again.
      m_BallList.Remove( iTargetBall );
      iTargetBall.OnPressBall( this );

      PlaySound();
    }
    else
    {
      iTargetBall = m_BallList[0];
      m_BallList.Remove( iTargetBall );
      iTargetBall.OnPressBall( this );
    }
  }
  
  private void PlaySound()
  {
    if( m_ClickSound != null )
    {
      SWDApplication.instance.soundSetting.PlayEffectSound( m_ClickSound, 1f );
    }
  }

  /// <summary>
  /// Both bounds count. With Min -10 and Max 10, a y of 10 is perfect and a y of 10.1 is not.
  /// </summary>
  public bool IsClickPerfect( Vector3 iBallPos )
  {
    if (iBallPos.y <= m_PerfactMaxRang_Y && 
        iBallPos.y >= m_PerfactMinRang_Y)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Restarts the glow from zero. ChangeBreakEffectAlpha then raises it to iAlpha.
  /// </summary>
  public void CreateBreakEffect( float iAlpha ) 
  {
    m_PerfectEffectAlpha.alpha = 0;
    m_EffectAlpha = iAlpha;
    m_IsBrekPlay = true;
  }

  /// <summary>
  /// Alpha climbs by Time.deltaTime each frame, which is one unit per second. Once it reaches the
  /// target, it falls at the same rate and is clamped at zero. With a target of 0.5, the glow takes
  /// about half a second to rise and half a second to fade.
  /// </summary>
  private void ChangeBreakEffectAlpha()
  {
    if (m_PerfectEffectAlpha != null)
    {
      if (m_IsBrekPlay)
      {
        m_PerfectEffectAlpha.alpha += Time.deltaTime;

        if (m_PerfectEffectAlpha.alpha >= m_EffectAlpha)
        {
          m_IsBrekPlay = false;
        }
      }
      else 
      {
        m_PerfectEffectAlpha.alpha -= Time.deltaTime;

        if (m_PerfectEffectAlpha.alpha < 0)
        {
          m_PerfectEffectAlpha.alpha = 0;
        }
      }
    }
  }

  /// <summary>
  /// While the ball list is still null, the open effect is left as it is.
  /// </summary>
  public void SystemUpdate()
  {
    ChangeBreakEffectAlpha();

    if (m_BallList != null)
    {
      if (m_BallList.Count != 0)
      {
        m_ClickOpenEffect.SetActive( true );
      }
      else 
      {
        m_ClickOpenEffect.SetActive( false );  
      }
    }
  }
}
