/*
 * A one-shot timing minigame with a three-level result. OpenSystem creates a single instance from
 * the "AccuracySystem" prefab. Open lays out two nested, randomly placed target bands inside the
 * level-1 bar and starts a fade-in. Once the fade-in finishes, Update bounces the diamond between
 * the bar's ends, and a screen click freezes it. One second later the diamond's x is graded into
 * one of three ENUM_GameEvaluation values, which fade-out completion passes to the caller's
 * callback before the object is destroyed. Steps run in order UIMove (the enum default), Operable,
 * Operated, and only Operable moves the diamond or accepts a click.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable holder for a velocity in pixels per second and the two band percentages used by
/// AccuracySystem.
/// </summary>
[Serializable]
public class AccuracyData
{
    [SerializeField]
    private int m_VelocityPixel;
    public int velocityPixel
    {
        get
        {
            return m_VelocityPixel;
        }
    }

    [SerializeField]
    private int m_Perc_2;
    public int perc_2
    {
        get
        {
            return m_Perc_2;
        }
    }

    [SerializeField]
    private int m_Perc_3;
    public int perc_3
    {
        get
        {
            return m_Perc_3;
        }
    }


    /// <summary>
    /// Takes velocity first, while AccuracySystem.OpenSystem takes the two percentages before the
    /// velocity.
    /// </summary>
    public AccuracyData(int v, int p2, int p3)
    {
        m_VelocityPixel = v;
        m_Perc_2 = p2;
        m_Perc_3 = p3;
    }


}

public class AccuracySystem : MonoBehaviour
{
    /// <summary>
    /// Starts at UIMove, the default value, so the diamond stays still and clicks are ignored until
    /// the fade-in callback sets Operable.
    /// </summary>
    private enum EStep
    {
        UIMove,
        Operable,
        Operated
    }
    private EStep m_Step;

    public delegate void OnFinishedHandler(ENUM_GameEvaluation evaluation);

    [SerializeField]
    private UISprite m_UISprLevel_1;

    [SerializeField]
    private UISprite m_UISprLevel_2;

    [SerializeField]
    private UISprite m_UISprLevel_3;

    [SerializeField]
    private Transform m_DiamondTrans;

    private OnFinishedHandler m_OnFinished;

    /// <summary>
    /// Set before Open runs, because Open's failure paths and the fade calls read
    /// instance.gameObject, and a non-null instance makes OpenSystem return at once so only one
    /// copy is open.
    /// </summary>
    private static AccuracySystem instance = null;
    public static void OpenSystem(OnFinishedHandler onFinished, int perc_2, int perc_3, int v)
    {
        if (instance != null)
        {
            return;
        }

        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("AccuracySystem");
        if (prefab == null)
        {
            Debug.LogWarning("Warning:開啟準確度測試介面失敗，找不到介面預製物！");
            return;
        }

        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        instance = obj.GetComponent<AccuracySystem>();
        if (instance == null)
        {
            Destroy(obj);
            Debug.LogWarning("Warning:開啟準確度測試介面失敗，找不到類別實例！");
            return;
        }

        instance.Open(onFinished, perc_2, perc_3, v);
    }

    private int m_Level_2StartPixel;
    private int m_Level_2Endixel;
    private int m_Level_3StartPixel;
    private int m_Level_3Endixel;
    private int m_VelocityPixel;
    private bool m_DirectionIsP;
    /// <summary>
    /// Each missing sprite or transform is logged and reported straight to OnUIFadeOutFinished as
    /// ENUM_GameEvaluation_2, so the caller still gets a result and the object is destroyed without
    /// any fade.
    /// </summary>
    private void Open(OnFinishedHandler onFinished, int perc_2, int perc_3, int v)
    {
        m_OnFinished = onFinished;

        if (m_UISprLevel_1 == null)
        {
            SWDApplication.UniWarningDebug("Warning:開啟介面失敗，未設置一星範圍介面!");
            OnUIFadeOutFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_2);
            return;
        }

        if (m_UISprLevel_2 == null)
        {
            SWDApplication.UniWarningDebug("Warning:開啟介面失敗，未設置二星範圍介面!");
            OnUIFadeOutFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_2);
            return;
        }

        if (m_UISprLevel_3 == null)
        {
            SWDApplication.UniWarningDebug("Warning:開啟介面失敗，未設置三星範圍介面!");
            OnUIFadeOutFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_2);
            return;
        }

        if (m_DiamondTrans == null)
        {
            SWDApplication.UniWarningDebug("Warning:開啟介面失敗，未設置鑽石介面!");
            OnUIFadeOutFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_2);
            return;
        }

        CalculateArea(perc_2, perc_3);

        m_VelocityPixel = v;
        // The diamond's first direction is random: Range(0, 2) yields 0 or 1, and 0 means it
        // starts moving toward positive x.
        m_DirectionIsP = UnityEngine.Random.Range(0, 2) == 0 ? true : false;

        UIFade.FadeInFadeOut(instance.gameObject, null, OnUIFadeInFinished, null, true);
    }
    /// <summary>
    /// Example: level-1 width 400 with perc_2 30 gives a 120-pixel band whose start is drawn from 0
    /// to 279 (int Range excludes its max), say 100, so it ends at 220; perc_3 10 gives 40 pixels
    /// starting from 100 to 179, say 150, ending at 190.
    /// </summary>
    private void CalculateArea(int perc_2, int perc_3)
    {
        // Capping perc_3 at perc_2 keeps the level-3 band no wider than the level-2 band, so its
        // random start range stays inside level 2.
        perc_3 = Mathf.Min(perc_2, perc_3);

        int level_2Width = Mathf.RoundToInt(m_UISprLevel_1.width * (perc_2 / 100.0f));
        m_Level_2StartPixel = UnityEngine.Random.Range(0, m_UISprLevel_1.width - level_2Width);
        m_Level_2Endixel = m_Level_2StartPixel + level_2Width;

        m_UISprLevel_2.width = level_2Width;
        // Offsets are added to each sprite's existing local position rather than assigned, so the
        // band is shifted from wherever the prefab placed it.
        m_UISprLevel_2.transform.localPosition += new Vector3(m_Level_2StartPixel, 0, 0);

        int level_3Width = Mathf.RoundToInt(m_UISprLevel_1.width * (perc_3 / 100.0f));
        m_Level_3StartPixel = UnityEngine.Random.Range(m_Level_2StartPixel, m_Level_2StartPixel + (level_2Width - level_3Width));
        m_Level_3Endixel = m_Level_3StartPixel + level_3Width;

        m_UISprLevel_3.width = level_3Width;
        m_UISprLevel_3.transform.localPosition += new Vector3(m_Level_3StartPixel, 0, 0);
    }

    private void OnUIFadeInFinished(System.Object obj)
    {
        m_Step = EStep.Operable;
    }

    /// <summary>
    /// Moves velocity × deltaTime pixels per frame, for example 300 at 60 fps is 5 pixels, and
    /// reverses once x passes the level-1 sprite's local x plus its width, or its local x.
    /// </summary>
    private void Update()
    {
        if (m_Step != EStep.Operable)
        {
            return;
        }

        if (m_DirectionIsP)
        {
            m_DiamondTrans.localPosition += new Vector3(m_VelocityPixel * Time.deltaTime, 0, 0);

            if (m_DiamondTrans.localPosition.x >= m_UISprLevel_1.transform.localPosition.x + m_UISprLevel_1.width)
            {
                m_DirectionIsP = false;
            }
        }
        else
        {
            m_DiamondTrans.localPosition -= new Vector3(m_VelocityPixel * Time.deltaTime, 0, 0);

            if (m_DiamondTrans.localPosition.x <= m_UISprLevel_1.transform.localPosition.x)
            {
                m_DirectionIsP = true;
            }
        }
    }

    /// <summary>
    /// Setting Operated stops Update and makes later clicks return early, so only the first click
    /// in the Operable step counts.
    /// </summary>
    public void OnClickScreen()
    {
        if (m_Step != EStep.Operable)
        {
            return;
        }

        m_Step = EStep.Operated;

        // Invoked by method name after one second, so renaming CloseUI without changing this
        // string stops the result from being delivered.
        Invoke("CloseUI", 1.0f);
    }

    private void CloseUI()
    {
        ENUM_GameEvaluation evaluation = CalculateEvaluation();

        // The evaluation is passed as the fade's user data and comes back as the object argument
        // of OnUIFadeOutFinished.
        UIFade.FadeOutFadeIn(instance.gameObject, null, OnUIFadeOutFinished, evaluation, 0.0f, true);
    }

    /// <summary>
    /// Level 3 is tested first because its band lies inside level 2; bounds are strict, so with bar
    /// x 0 and level 3 from 150 to 190, x 170 gives _3, exactly 150 falls through to the level-2
    /// test, and x 50 gives _1.
    /// </summary>
    private ENUM_GameEvaluation CalculateEvaluation()
    {
        float diamondX = m_DiamondTrans.localPosition.x;
        if (diamondX > m_UISprLevel_1.transform.localPosition.x + m_Level_3StartPixel &&
            diamondX < m_UISprLevel_1.transform.localPosition.x + m_Level_3Endixel)
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
        }

        if (diamondX > m_UISprLevel_1.transform.localPosition.x + m_Level_2StartPixel &&
            diamondX < m_UISprLevel_1.transform.localPosition.x + m_Level_2Endixel)
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
        }

        return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
    }

    /// <summary>
    /// Unboxes the fade data back to ENUM_GameEvaluation, notifies the caller, and then destroys
    /// the object.
    /// </summary>
    private void OnUIFadeOutFinished(System.Object obj)
    {
        if (m_OnFinished != null)
        {
            ENUM_GameEvaluation evaluation = (ENUM_GameEvaluation)obj;
            m_OnFinished(evaluation);
        }

        if (instance.gameObject != null)
        {
            UnityEngine.Object.Destroy(instance.gameObject);
        }
    }
}
