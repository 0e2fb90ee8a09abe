/*
 * A lottery draw button, for a single draw or ten draws according to m_RaffleMode, showing a
 * progress bar and the current cost. ResetBar turns the system's cumulative score into a bar fill.
 * It either animates straight to that fill, or for an overflow first runs the bar to full, drops
 * it to zero and then animates to the fill. Update drives that animation through m_CurrFill,
 * m_FinalFill and two flags. SetCost picks between a free draw, tickets and diamonds for the icon
 * and amount. Clicks are forwarded to onClick.
 */
using UnityEngine;

/// <summary>
/// 抽獎升級按鈕
/// </summary>
public class DrawingBox_Lottery : MonoBehaviour
{
    public delegate void OnClickHandler(DrawingBox_Lottery box);
    public OnClickHandler onClick { get; set; }
    /// <summary>
    /// 進度條
    /// </summary>
    [SerializeField]
    private UISprite m_UISprBar;
    /// <summary>
    /// 花費
    /// </summary>
    [SerializeField]
    private UILabel m_UILabCost;
    /// <summary>
    /// 升級的爆炸光
    /// </summary>
    [SerializeField]
    private GameObject m_ExplosiveGO;
    /// <summary>
    /// 花費icon
    /// </summary>
    [SerializeField]
    private UISprite m_UISprSpendICON;
    /// <summary>
    /// 抽獎模式的圖示
    /// </summary>
    [SerializeField]
    private UISprite m_UISprType;
    /// <summary>
    /// 抽獎模式
    /// </summary>
    [SerializeField]
    private UIButton m_UIBtnType;
    /// <summary>
    /// 是否執行
    /// </summary>
    private bool m_Executing;
    /// <summary>
    /// Fill level at which the overflow phase ends; 1 is a full bar.
    /// </summary>
    private float m_TempFill = 1;
    /// <summary>
    /// (暫時需求) 是否執行
    /// </summary>
    private bool m_Executing_Temp;
    /// <summary>
    /// 當前的進度
    /// </summary>
    private float m_CurrFill;
    /// <summary>
    /// 最終的進度
    /// </summary>
    private float m_FinalFill;
    /// <summary>
    /// Not read by any code shown.
    /// </summary>
    private float timer = 10;

    //單次按鈕 和 十次按鈕狀態
    [SerializeField]
    private GameObject onceCostLabel;
    [SerializeField]
    private GameObject onceFreeLabel;
    [SerializeField]
    private GameObject onceCostIcon;

    [SerializeField]
    private ENUM_WheelMode m_RaffleMode;
    /// <summary>
    /// Only records the target and starts the normal phase; Update moves the bar.
    /// </summary>
    private void SetBar(float fill)
    {
        m_FinalFill = fill;
        m_Executing = true;
    }
    /// <summary>
    /// Starts the overflow phase. The target is stored now and is reached only after the bar has
    /// run to full and restarted from zero.
    /// </summary>
    private void SetBar_Temp(float fill)
    {
        m_FinalFill = fill;
        m_Executing_Temp = true;
    }

    /// <summary>
    /// 每幀更新
    /// </summary>
    private void Update()
    {
        if (m_UISprBar == null)
        {
            return;
        }

        // The overflow phase fills at 0.55 per second up to m_TempFill, about 1.8 seconds from
        // empty. It then snaps to 0 and hands over to the normal phase, which climbs to
        // m_FinalFill.
        if (m_Executing_Temp)
        {
            m_CurrFill += Time.deltaTime * 0.55f;
            m_UISprBar.fillAmount = m_CurrFill;
            if (m_CurrFill >= m_TempFill)
            {
                m_CurrFill = 0;
                m_UISprBar.fillAmount = m_CurrFill;
                m_Executing_Temp = false;
                m_Executing = true;
            }
        }

        if (m_Executing)
        {
            // The bar rises at 0.55 per second and falls at 1.0 per second. Going from 0.2 to 0.75
            // takes one second, and the last step is clamped to the exact target.
            if (m_FinalFill > m_CurrFill)
            {
                m_CurrFill += Time.deltaTime * 0.55f;
                m_UISprBar.fillAmount = m_CurrFill;
                if (m_CurrFill >= m_FinalFill)
                {
                    m_CurrFill = m_FinalFill;
                    m_UISprBar.fillAmount = m_CurrFill;
                    m_Executing = false;
                }
            }
            else
            {
                // When the current fill already equals the target, this branch runs for one frame:
                // it subtracts a step and then clamps back to the target.
                m_CurrFill -= Time.deltaTime * 1.0f;
                m_UISprBar.fillAmount = m_CurrFill;
                if (m_CurrFill <= m_FinalFill)
                {
                    m_CurrFill = m_FinalFill;
                    m_UISprBar.fillAmount = m_CurrFill;
                    m_Executing = false;
                }
            }
        }
    }

    /// <summary>
    /// 被按下時
    /// </summary>
    private void OnClick()
    {
        if (onClick != null)
        {
            onClick.Invoke(this);
        }
    }

    public void ResetBar(bool isOverflow)
    {
        float pt = SWDApplication.instance.drawingBoxSystem.cumScore;
        int Point = SWDApplication.instance.drawingBoxSystem.GetCurrPrizePoint();
        // A prize point of 0 gives fill 0 instead of dividing by zero. A score of 30 out of 120
        // gives 0.25, and 150 out of 120 is clamped to 1.
        float fill = Point == 0 ? 0 : (float)pt / (float)Point;
        fill = Mathf.Clamp01(fill);
        if (isOverflow)
            SetBar_Temp(fill);
        else
            SetBar(fill);

        if (m_ExplosiveGO != null)
        {
            // The burst effect is shown only when the target fill is full.
            m_ExplosiveGO.SetActive(Mathf.Approximately(fill, 1));
        }
        int needpt = 0;
        int surplus = 0;

        if (needpt > 0)
        {
            if (m_UILabCost != null)
            {
                m_UILabCost.text = string.Format(SentenceManager.GetSystemSentence(15201), needpt, surplus);
            }
        }
        else
        {
            SetCost();
        }

    }

    /// <summary>
    /// 設置花費
    /// </summary>
    public void SetCost()
    {
        // Any mode other than Once or TenTimes leaves the sprite name null and the cost 0.
        string spriteName = null;
        int haveTicket = 0;
        int costTotal = SWDApplication.instance.drawingBoxSystem.GetCurrCostCoupon();
        int totalCost = 0;
        bool flag = false;

        var tmp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        int gachaTmpId = tmp.GUID;

        // The current template's GUID is looked up again in DrawingBoxDB to read its FreeType.
        var gachaTmp = GameDataDB.DrawingBoxDB.GetData(gachaTmpId);
        var freeType = gachaTmp.FreeType;

        switch (m_RaffleMode)
        {
            case ENUM_WheelMode.Once:
                haveTicket = SWDApplication.instance.roleSystem.GetItemCount(19);//get item for tickets
                flag = SWDApplication.instance.drawingBoxSystem.CanDrawingBoxFree(freeType);

                int lastFreeClickTime = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(gachaTmpId); //get last free click time for cd free button
                // A single draw is free only when the system allows this free type, the stored
                // last free time is not above zero, and function switch 42 is 1. A free draw shows
                // the free label instead of the cost.
                if (flag && lastFreeClickTime <= 0 && GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_42) == 1)
                {
                    spriteName = string.Empty;
                    totalCost = costTotal;
                    CheckOnceCost(false);
                }
                else
                {
                    // Tickets are used only when a ticket cost exists and enough tickets are held.
                    // Otherwise the draw costs the per-draw diamond price.
                    if (costTotal > 0 && haveTicket >= costTotal)
                    {
                        spriteName = "Item_19";
                        totalCost = costTotal;
                        CheckOnceCost(true);
                    }
                    else
                    {
                        spriteName = "Title_Gem";
                        totalCost = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond();
                        CheckOnceCost(true);
                    }
                }
                break;
            case ENUM_WheelMode.TenTimes:
                // The ten-draw mode never calls CheckOnceCost, so the single-draw labels keep
                // their state.
                haveTicket = SWDApplication.instance.roleSystem.GetItemCount(20);
                if (costTotal > 0 && haveTicket >= costTotal)
                {
                    spriteName = "Item_20";
                    totalCost = costTotal;
                }
                else
                {
                    spriteName = "Title_Gem";
                    // The ten-draw diamond price is the per-draw diamond cost multiplied by define
                    // value 2101.
                    totalCost = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond() * SentenceManager.GetDefineValueInt(2101);
                }
                break;
        }
        SetCostICON(spriteName);
        SetCost(totalCost);
    }

    /// <summary>
    /// true shows the cost label and icon and hides the free label; false does the reverse.
    /// </summary>
    private void CheckOnceCost(bool type)
    {
        if (type)
        {
            onceCostLabel.SetActive(true);
            onceCostIcon.SetActive(true);
            onceFreeLabel.SetActive(false);
        }
        if (!type)
        {
            onceCostLabel.SetActive(false);
            onceCostIcon.SetActive(false);
            onceFreeLabel.SetActive(true);
        }
    }

    /// <summary>
    /// 設置花費的icon
    /// </summary>
    private void SetCostICON(string sprName)
    {
        if (m_UISprSpendICON != null)
        {
            m_UISprSpendICON.spriteName = sprName;
        }
    }
    /// <summary>
    /// 設置花費
    /// </summary>
    private void SetCost(int cost)
    {
        if (m_UILabCost != null)
        {
            // The amount is shown with an "x" prefix, so a cost of 3 reads "x3".
            m_UILabCost.text = "x" + cost;
        }
    }

    public void SetFreeTimes()
    {

    }

    /// <summary>
    /// Lets click handlers tell whether this is the single-draw or the ten-draw button.
    /// </summary>
    public ENUM_WheelMode raffleMode
    {
        get
        {
            return m_RaffleMode;
        }
    }
}
