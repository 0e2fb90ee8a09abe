/*
 * One cup of the game: it keeps its index in the path animator array, hides its shadow and shifts
 * its sprite depth while moving, fades cup and shadow to open or close, and reports a click on a
 * closed cup through the answer callback set by the settings class.
 */
using UnityEngine;

public class GuessWhichCup_Cup : MonoBehaviour
{
    public delegate void OnAnswer(GuessWhichCup_Cup iCup);
    public delegate void OnMoveFinish();

    [SerializeField]
    private UISprite m_Cup;
    [SerializeField]
    private UISprite m_Shadow;
    [SerializeField]
    private GameObject m_ShakeObj;

    /// <summary>
    /// Sprite depth captured in Initial; SetMoveData offsets from it and Movefinish restores it, so
    /// Initial has to run before either.
    /// </summary>
    private int m_Depth;
    // 移動時控制點移動量
    private Vector3 m_MoveTarget_1;

    // 杯子開啟or碗起
    private bool m_IsOpen;

    // 杯子編號(對動畫路線編號)
    private int m_Index;

    // 當答對時的callback
    private OnAnswer m_OnAnswer;

    public int Index
    {
        get { return m_Index; }
    }

    public void Initial(int iIndex)
    {
        m_Index = iIndex;
        m_Depth = m_Cup.depth;
    }

    public void SetDeleget(OnAnswer iOnAnswer)
    {
        m_OnAnswer = iOnAnswer;
    }

    /// <summary>
    /// iSpriteDepth receives the curve direction, +1 or -1, so of two swapping cups one draws above
    /// the other; the shadow stays hidden until Movefinish.
    /// </summary>
    public void SetMoveData(Vector3 iEndPos, int iSpriteDepth)
    {
        m_Cup.depth = m_Depth;
        m_Cup.depth += iSpriteDepth;
        m_Shadow.cachedGameObject.SetActive(false);
    }

    public void Movefinish()
    {
        m_Cup.depth = m_Depth;
        m_Shadow.cachedGameObject.SetActive(true);
    }

    public void CupOpenOrClose(bool iIsOpen, UIFade.OnFadeEndHandler iOnFadeEndHandler = null, object iObj = null)
    {
        m_IsOpen = iIsOpen;

        if (iIsOpen)
        {
            UIFade.FadeInFadeOut(m_Cup.gameObject, null, iOnFadeEndHandler, iObj, false);
            UIFade.FadeInFadeOut(m_Shadow.gameObject, null, null, false, true);
        }
        else
        {
            UIFade.FadeInFadeOut(null, m_Cup.gameObject, iOnFadeEndHandler, iObj, false);
            UIFade.FadeInFadeOut(null, m_Shadow.gameObject, null, null, false);
        }
    }

    public void ShakeCupChangeSubject(UIFade.OnFadeEndHandler iOnFadeEndHandler = null, object iObj = null)
    {
        UITweener _Tween = m_ShakeObj.GetComponent<UITweener>();
        if (_Tween == null)
            return;

        _Tween.ResetToBeginning();
        UIFade.FadeInFadeOut(m_ShakeObj.gameObject, null, iOnFadeEndHandler, iObj, false);
    }

    /// <summary>
    /// Clicks on an open cup are ignored; otherwise the cup passes itself to the callback, if one
    /// is set.
    /// </summary>
    public void OnCupClick()
    {
        if (m_IsOpen)
            return;

        if (m_OnAnswer != null)
        {
            m_OnAnswer(this);
        }
    }
}
