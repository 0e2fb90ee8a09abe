/*
 * A wheel spin button that shows its mode's price or remaining free spins and drives a progress
 * bar whose value is pushed to ActivityWheel_NewUIManage. ResetBar reads the spin count for the
 * current cost type from ActivityWheelSystem and turns it into a fill out of 20. It then starts
 * the animation either directly through SetBar or after a full-bar pass through SetBar_Temp, which
 * it uses when isOverflow is set. Update moves m_CurrFill toward the target each frame and passes
 * it to SetFillAmount. Clicks go to the onClick delegate along with this box.
 */
using UnityEngine;

public class ActivityWheel_SwitchBox : MonoBehaviour
{
    public delegate void OnClickHandler(ActivityWheel_SwitchBox box);

    /// <summary>
    /// Fill in the range 0 to 1 that the animation settles on.
    /// </summary>
    private float m_FinalFill;

    /// <summary>
    /// True while m_CurrFill is moving toward m_FinalFill.
    /// </summary>
    private bool m_Executing;

    /// <summary>
    /// Level the overflow pass fills to before it wraps to zero; it stays at a full bar.
    /// </summary>
    private float m_TempFill = 1.0f;

    private bool m_Executing_Temp;

    /// <summary>
    /// Fill shown this frame; it carries over between ResetBar calls, so each new animation starts
    /// where the last one stopped.
    /// </summary>
    private float m_CurrFill;

    [SerializeField] private UISprite m_UISprBar;

    [SerializeField] private UILabel m_UILabCost;

    [SerializeField] private GameObject m_ExplosiveGO;

    [SerializeField] private UISprite m_UISprSpendICON;

    [SerializeField] private UISprite m_UISprType;

    [SerializeField] private UIButton m_UIBtnType;

    [SerializeField] private ENUM_WheelMode m_RaffleMode;

    public OnClickHandler onClick { get; set; }

    private void SetBar(float fill)
    {
        m_FinalFill = fill;

        m_Executing = true;
    }

    /// <summary>
    /// Sets the target but runs the overflow pass first; m_Executing turns on only when that pass
    /// finishes in Update.
    /// </summary>
    private void SetBar_Temp(float fill)
    {
        m_FinalFill = fill;

        m_Executing_Temp = true;
    }

    private void Update()
    {
        if (m_UISprBar == null)
        {
            return;
        }

        if (m_Executing_Temp)
        {
            // Overflow pass: the fill rises 0.55 per second up to m_TempFill, then wraps to 0 and
            // hands over to the normal move. Starting from 0.45, the pass takes about 1 s before
            // the bar climbs again from 0.
            m_CurrFill += Time.deltaTime * 0.55f;

            if (m_CurrFill >= m_TempFill)
            {
                m_CurrFill = 0;

                m_Executing_Temp = false;

                m_Executing = true;
            }
        }

        if (m_Executing)
        {
            // Rising moves at 0.55 per second and falling at 1 per second, and both clamp to the
            // target and stop. When the fill already equals the target, the else branch snaps to
            // it and stops at once.
            if (m_FinalFill > m_CurrFill)
            {
                m_CurrFill += Time.deltaTime * 0.55f;

                if (m_CurrFill >= m_FinalFill)
                {
                    m_CurrFill = m_FinalFill;

                    m_Executing = false;
                }
            }
            else
            {
                m_CurrFill -= Time.deltaTime * 1f;

                if (m_CurrFill <= m_FinalFill)
                {
                    m_CurrFill = m_FinalFill;

                    m_Executing = false;
                }
            }
        }

        // Pushed every frame, even when idle, so the manager always shows m_CurrFill.
        if (ActivityWheel_NewUIManage.Instance != null)
        {
            ActivityWheel_NewUIManage.Instance.SetFillAmount(m_CurrFill);
        }
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    public void ResetBar(bool isOverflow)
    {
        var times = 0;

        var free = 0;

        var totalFree = 0;

        /* 這邊(摩天輪老虎機)不需要做try catch, 當 switch case 到的勾選功能為空時,就會回傳 0 */
        switch (ActivityWheelSystem.instance.executeType)

        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:

                SetCostICON("Sprite_Money");

                switch (m_RaffleMode)
                {
                    case ENUM_WheelMode.Once:

                        times = ActivityWheelSystem.instance.normalTimes;

                        free = ActivityWheelSystem.instance.normalFree;

                        totalFree = ActivityWheelSystem.ActivityTmp.MoneyFreeTimes;

                        break;
                    // TenTimes mode reads only the spin count; free stays 0, so the label always
                    // shows the cost.
                    case ENUM_WheelMode.TenTimes:

                        times = ActivityWheelSystem.instance.normalTimes;

                        break;
                }

                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:

                SetCostICON("Sprite_Gem");

                switch (m_RaffleMode)
                {
                    case ENUM_WheelMode.Once:

                        times = ActivityWheelSystem.instance.lottoTimes;

                        free = ActivityWheelSystem.instance.lottoFree;

                        totalFree = ActivityWheelSystem.ActivityTmp.DiamondFreeTimes;

                        break;
                    case ENUM_WheelMode.TenTimes:

                        times = ActivityWheelSystem.instance.lottoTimes;
                        break;
                }

                break;
        }

        // A nonzero count is raised by one before scaling. A count of 0 gives fill 0, 1 gives 2/20
        // = 0.1, and 19 or more gives a full bar.
        if (times >= 1)
        {
            times += 1;
        }

        var fill = times / 20.0f;

        fill = Mathf.Clamp01(fill);

        if (isOverflow)
        {
            SetBar_Temp(fill);
        }
        else
        {
            SetBar(fill);
        }

        if (m_ExplosiveGO != null && ActivityWheel_NewUIManage.Instance != null)
        {
            // The frame check uses the raised count, so an original count of 19 or more turns the
            // frame on. Nothing is changed when m_ExplosiveGO is unassigned.
            if (times >= 20)
            {
                ActivityWheel_NewUIManage.Instance.EnableExplosiveFrame(true);
            }
            else
            {
                ActivityWheel_NewUIManage.Instance.EnableExplosiveFrame(false);
            }
        }

        if (free > 0)
        {
            if (m_UILabCost != null)
            {
                // System sentence 15201 is used as a format string, with the remaining free spins
                // as {0} and the template's total as {1}.
                m_UILabCost.text = string.Format(SentenceManager.GetSystemSentence(15201), free, totalFree);
            }
        }
        else
        {
            SetCost();
        }
    }

    /// <summary>
    /// Shows the per-spin price from the activity template; TenTimes multiplies it by the value
    /// GetDefineValueInt(1601) returns. A price of 100 is shown as "x100" in Once mode.
    /// </summary>
    private void SetCost()
    {
        switch (ActivityWheelSystem.instance.executeType)

        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:

                if (ActivityWheelSystem.ActivityTmp != null)
                {
                    var moneyCost = ActivityWheelSystem.ActivityTmp.Money;

                    if (m_RaffleMode == ENUM_WheelMode.TenTimes)
                    {
                        moneyCost *= SentenceManager.GetDefineValueInt(1601);
                    }

                    SetCost(moneyCost);
                }
                else
                {
                    SWDApplication.UniErrorDebug("ERROR:未設置摩天輪活動樣版!");
                }

                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:

                if (ActivityWheelSystem.ActivityTmp != null)
                {
                    var dCost = ActivityWheelSystem.ActivityTmp.Diamond;

                    if (m_RaffleMode == ENUM_WheelMode.TenTimes)
                    {
                        dCost *= SentenceManager.GetDefineValueInt(1601);
                    }

                    SetCost(dCost);
                }
                else
                {
                    SWDApplication.UniErrorDebug("ERROR:未設置摩天輪活動樣版!");
                }

                break;
        }
    }

    private void SetCostICON(string sprName)
    {
        if (m_UISprSpendICON != null)
        {
            m_UISprSpendICON.spriteName = sprName;
        }
    }

    private void SetCost(int cost)
    {
        if (m_UILabCost != null)
        {
            m_UILabCost.text = "x" + cost;
        }
    }

    /// <summary>
    /// Writes the free-spin label for the current cost type no matter what m_RaffleMode is, unlike
    /// ResetBar, which does so only in Once mode.
    /// </summary>
    public void SetFreeTimes()
    {
        var free = 0;

        var totalFree = 0;
        switch (ActivityWheelSystem.instance.executeType)

        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:

                free = ActivityWheelSystem.instance.normalFree;

                totalFree = ActivityWheelSystem.ActivityTmp.MoneyFreeTimes;

                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:

                free = ActivityWheelSystem.instance.lottoFree;

                totalFree = ActivityWheelSystem.ActivityTmp.DiamondFreeTimes;

                break;
        }

        if (m_UILabCost != null)
        {
            m_UILabCost.text = string.Format(SentenceManager.GetSystemSentence(15201), free, totalFree);
        }
    }

    public ENUM_WheelMode raffleMode
    {
        get { return m_RaffleMode; }
    }

    /// <summary>
    /// Styling is handed to the manager; nothing happens if either widget or the manager is
    /// missing.
    /// </summary>
    public void SetButtonType(ENUM_ActivityWheelCostType type)
    {
        if (m_UISprType == null || m_UIBtnType == null)
        {
            return;
        }

        if (ActivityWheel_NewUIManage.Instance == null)
        {
            return;
        }

        ActivityWheel_NewUIManage.Instance.SetButtonType(type, m_RaffleMode, m_UISprType, m_UIBtnType);
    }
}
