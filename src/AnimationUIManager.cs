/*
 * Plays the dye-making animation page. OpenUI puts the controller in its idle pose, shows the
 * product icon and fades the page in. When the fade-in ends, Update starts timing the make
 * animation. Once m_AnimationTIme has passed, it runs the play-finish callback once and stops the
 * controller. CloseUI fades the icon and the page out, and FadeOutFinish hides the icon by zeroing
 * its scale before it runs the close callback.
 */
using UnityEngine;
using FormulaItemData = DyeSystem.FormulaItemData;

/// <summary>
/// 染料製作動畫
/// </summary>
public class AnimationUIManager : IDye_Page 
{
    [SerializeField]
    private UISprite m_ProductIcon = null;

    [SerializeField]
    private Dye_AnimationController m_AnimationController;
    //動畫長度
    [SerializeField]
    private float m_AnimationTIme;
    //動畫播完的回呼
    private System.Action m_OnPlayFinish;
    //關閉完成的回呼
    private System.Action m_OnCloseFinish;
    /// <summary>
    /// Seconds since the make animation began; Update only advances it while m_IsPlay is set.
    /// </summary>
    private float m_Time = 0.0f;
    //開始播動畫
    private bool m_IsPlay = false;

    //開啟
    public void OpenUI(System.Action iPlayFinishCallback, FormulaItemData iData)
    {
        // Cleared so Update counts no time during the fade-in; FadeInFinish sets it again.
        m_IsPlay = false;
        m_OnPlayFinish = iPlayFinishCallback;
        // DyeMakeIdle turns back on the Animation component that AnimationStop turns off, so the
        // later DyePlayMake can play.
        m_AnimationController.DyeMakeIdle();
        //基本資料
        SetProductInfo(iData.AtlasName, iData.SprName);
        
        FadeIn(gameObject);
    }
    //設置花色資訊
    private void SetProductInfo(string iAtlasName,string iSpriteName)
    {
        if (m_ProductIcon != null)
        {
            m_ProductIcon.atlas = ResourceManager.Instance.GetUI(iAtlasName);
            m_ProductIcon.spriteName = iSpriteName;
        }
    }

    //當frmin結束
    protected override void FadeInFinish(object iObj)
    {
        base.FadeInFinish(iObj);
        m_Time = 0.0f;
        m_IsPlay = true;
        UIFade.FadeInFadeOut(m_ProductIcon.gameObject, null);
        m_AnimationController.DyePlayMake();        
    }

    private void Update()
    {
        if (m_IsPlay)
        {
            m_Time += Time.deltaTime;
            // A strict greater-than: with m_AnimationTIme 2, the stop happens on the first frame
            // where the total goes past 2 seconds.
            if(m_Time > m_AnimationTIme)
            {
                //播完停止
                StopAnimation();
            }
        }
    }
    //停止動畫
    private void StopAnimation()
    {
        m_IsPlay = false;
        m_Time = 0.0f;
        if(m_OnPlayFinish != null)
        {
            //播放結束處理
            m_OnPlayFinish();
            // Cleared after the call so the callback runs at most once for each OpenUI.
            m_OnPlayFinish = null;
        }
        m_AnimationController.AnimationStop();
    }

    //關閉
    public override void CloseUI(System.Action iCallback)
    {
        // iCallback is invoked once the fade-out has finished.
        m_OnCloseFinish = iCallback;
        UIFade.FadeOutFadeIn(m_ProductIcon.gameObject, null);
        FadeOut(gameObject);
    }

    //當fadeout結束
    protected override void FadeOutFinish(object iObj)
    {
        //置於原點
        m_ProductIcon.transform.localScale = Vector3.zero;
        base.FadeOutFinish(iObj);
        if (m_OnCloseFinish != null)
        {
            // Cleared before it is invoked, so a CloseUI made from inside the callback keeps its
            // new callback instead of having it wiped.
            System.Action aCallback = m_OnCloseFinish;
            m_OnCloseFinish = null;
            aCallback();
        }
    }
}
