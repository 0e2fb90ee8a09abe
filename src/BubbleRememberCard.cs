/*
 * A clickable memory card that shows a picture sprite, plays flip animations and can flash an
 * effect icon. Awake records the names of the animation clips. Flop plays the first or the second
 * clip and returns its length, so callers can wait for it to finish. Clicks go out through
 * onClickCard, and isSuccess stops the card from flipping again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleRememberCard : MonoBehaviour
{
    [SerializeField] UISprite uiSprPicture;
    [SerializeField] Animation anim;

    /// <summary>
    /// Clip names in the order the Animation component lists them. Flop uses entry 0 for true and
    /// entry 1 for false, so the component needs at least two clips.
    /// </summary>
    List<string> m_AnimStrs;

    public delegate void OnClickCardHandler(BubbleRememberCard card);
    public OnClickCardHandler onClickCard;

    public int id { get; set; }

    [SerializeField] UISprite m_UISprEffectICON;

    public string groupGuid { get; set; }

    /// <summary>
    /// Once true, Flop plays nothing and returns 0.
    /// </summary>
    public bool isSuccess { get; set; }

    public void SetPicture(string sprName)
    {
        if (uiSprPicture != null)
        {
            uiSprPicture.spriteName = sprName;
        }
    }

    void Awake()
    {
        m_AnimStrs = new List<string>();
        foreach (AnimationState ANI in anim)
        {
            m_AnimStrs.Add(ANI.name);
        }
    }

    /// <summary>
    /// Returns the played clip's length in seconds. It returns 0 when the card is already matched
    /// or has no Animation.
    /// </summary>
    public float Flop(bool sw)
    {

        if (isSuccess)
        {
            return 0f;
        }

        if (anim == null)
        {
            return 0f;
        }
        string animStr = null;
        switch (sw)
        {
            case true:
                animStr = m_AnimStrs[0];
                break;
            case false:
                animStr = m_AnimStrs[1];
                break;
        }
        anim.Play(animStr);
        return anim[animStr].length;
    }

    // 點擊卡片
    void OnClick()
    {
        // Does nothing when no handler is assigned.
        if (onClickCard != null)
        {
            onClickCard(this);
        }
    }

    // 顯示效果圖示
    public void ShowEffect(EGameEffectType type)
    {
        if(m_UISprEffectICON==null)
        {
            return;
        }


        // Score-multiplier effects and NULL show no icon. Any type not handled by the switch below
        // keeps the previous sprite but still fades.
        if (type == EGameEffectType.Negative_3_ScoreHalf || type == EGameEffectType.Posttive_3_ScoreDouble)
        {
            return;
        }


        if (type == EGameEffectType.NULL)
        {
            return;
        }

        switch (type)
        {
            case EGameEffectType.Posttive_1_AddSec:
                m_UISprEffectICON.spriteName = "Effect_AddSec_2";
                break;
            case EGameEffectType.Posttive_2_AddScore:
                m_UISprEffectICON.spriteName = "Effect_AddScore_2";
                break;
            case EGameEffectType.Posttive_4_Clear:
                m_UISprEffectICON.spriteName = "Effect_AllScore_2";
                break;

            case EGameEffectType.Negative_1_LessSec:
                m_UISprEffectICON.spriteName = "Effect_MinusSec_2";
                break;
            case EGameEffectType.Negative_2_LessScore:
                m_UISprEffectICON.spriteName = "Effect_MinusScore_2";
                break;
            case EGameEffectType.Negative_4_Clear:
                m_UISprEffectICON.spriteName = "Effect_AllClear_2";
                break;
        }

        GameObject ANIM_EffectICON = m_UISprEffectICON.gameObject;
        UIFade.FadeInFadeOut(ANIM_EffectICON, ANIM_EffectICON, OnEffectFadeOut, null, true);

    }

    // 回調
    void OnEffectFadeOut( object obj )
    {
        // Sets the icon back to full opacity when the fade-out callback fires.
        m_UISprEffectICON.alpha = 1f;
    }
}
