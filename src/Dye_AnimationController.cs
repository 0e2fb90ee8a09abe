/*
 * Drives the dye machine animation. A legacy Animation crossfades between an idle clip and a make
 * clip, and four sprite animations run only while making. Two sprites swap between the first and
 * second entries of m_ChickenSpriteName. After AnimationStop, DyeMakeIdle must be called before
 * DyePlayMake, because only DyeMakeIdle turns the Animation component back on.
 */
using UnityEngine;

//染料動畫控制
public class Dye_AnimationController : MonoBehaviour {
    //本體動畫
    [SerializeField]
    private Animation m_Animation;
    [SerializeField]
    private UISpriteAnimation m_RightBall;
    [SerializeField]
    private UISpriteAnimation m_LeftBall;
    [SerializeField]
    private UISpriteAnimation m_TopClockwork;
    [SerializeField]
    private UISpriteAnimation m_BottomClockwork;
    [SerializeField]
    private UISprite m_LeftChicken;
    [SerializeField]
    private UISprite m_RightChicken;
    /// <summary>
    /// Index 0 is the normal sprite and index 1 the squeeze sprite, so at least two entries are
    /// needed.
    /// </summary>
    [SerializeField]
    private string[] m_ChickenSpriteName;
    //設定龍頭上下部分動畫
    private void SpriteAnimationEnable(bool iIsEnable)
    {
        m_BottomClockwork.enabled = iIsEnable;
        m_TopClockwork.enabled = iIsEnable;
        m_RightBall.enabled = iIsEnable;
        m_LeftBall.enabled = iIsEnable;
    }
    //右手一般示意
    public void RightChickenNormal()
    {
        m_RightChicken.spriteName = m_ChickenSpriteName[0];
    }
    //右手捏圖示意
    public void RightChickenSqueeze()
    {
        m_RightChicken.spriteName = m_ChickenSpriteName[1];
    }
    //左手一般示意
    public void LeftChickenNormal()
    {
        m_LeftChicken.spriteName = m_ChickenSpriteName[0];
    }
    //左手捏圖示意
    public void LeftChickenSqueeze()
    {
        m_LeftChicken.spriteName = m_ChickenSpriteName[1];
    }
    //動畫是否播放中
    public bool IsResultFinish()
    {
        // Returns true while any clip on the Animation is playing.
        return m_Animation.isPlaying;
    }
    
    /// <summary>
    /// 靜置
    /// </summary>
    public void DyeMakeIdle()
    {
        m_Animation.enabled = true;
        m_Animation.CrossFade("DyeHouse_Idle");        
        // The four sprite animations are halted in the idle pose and run only during DyePlayMake.
        SpriteAnimationEnable(false);
    }
    /// <summary>
    /// 播放製作
    /// </summary>
    public void DyePlayMake()
    {
        m_Animation.CrossFade("DyeHouse_Make");        
        SpriteAnimationEnable(true);
    }
    /// <summary>
    /// 停止動畫
    /// </summary>
    public void AnimationStop()
    {
        // Turning the component off halts clip playback; only DyeMakeIdle turns it back on.
        m_Animation.enabled = false;
        SpriteAnimationEnable(false);
    }
}
