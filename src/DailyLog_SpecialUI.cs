/*
 * Fills the special clothes page labels and icon from the values SetAllUI passes in; each setter
 * does nothing when its widget is unassigned, and a screen tap is forwarded to
 * dailyLodSystem.ExitSpecialPage.
 */
using UnityEngine;

public class DailyLog_SpecialUI : MonoBehaviour
{
    [SerializeField]
    private UILabel uiLabMonth;

    [SerializeField]
    private UILabel uiLabCurrDay;

    [SerializeField]
    private UILabel uiLabTotalDayText;

    [SerializeField]
    private UILabel uiLabTotalDayICON;

    [SerializeField]
    private UISprite uiSprItem;

    [SerializeField]
    private UILabel uiLabPower;

    [SerializeField]
    private UILabel uiLabItemName;

    [SerializeField]
    private UILabel[] uiLabValues;

    public void SetMonthUI(int round)
    {
        if (uiLabMonth != null)
        {
            uiLabMonth.text = string.Format(SentenceManager.GetSystemSentence(6006), round);
        }
    }

    public void SetCurrDayUI(int currDay)
    {
        if (uiLabCurrDay != null)
            uiLabCurrDay.text = string.Format(SentenceManager.GetSystemSentence(6007), currDay);
    }

    /// <summary>
    /// A zero countdown switches to a separate sentence that carries no number, while the icon
    /// label always shows the raw count.
    /// </summary>
    public void SetCountdownUI(int countdown)
    {
        if (uiLabTotalDayText != null)
        {
            string cdStr = string.Empty;
            if (countdown == 0)
            {
                cdStr = SentenceManager.GetSystemSentence(6009);
            }
            else
            {
                cdStr = string.Format(SentenceManager.GetSystemSentence(6008), countdown);//可替换的语句翻译方式不同可以放在表格的右边栏多语言翻译里。同时也可替换顺序
            }
            uiLabTotalDayText.text = cdStr;
        }
        if (uiLabTotalDayICON != null)
            uiLabTotalDayICON.text = countdown.ToString();
    }

    /// <summary>
    /// A null atlas keeps the sprite's current atlas and changes only the sprite name.
    /// </summary>
    public void SetItemICON(string sprName, UIAtlas atlas = null)
    {
        if (uiSprItem != null)
        {
            if (atlas != null)
                uiSprItem.atlas = atlas;
            uiSprItem.spriteName = sprName;
        }
    }

    public void SetPowerUI(int power)
    {
        if (uiLabPower != null)
        {
            uiLabPower.text = power.ToString();
        }
    }

    public void SetNameUI(string iName)
    {
        if (uiLabItemName != null)
        {
            uiLabItemName.text = iName;
        }
    }

    /// <summary>
    /// Needs at least four labels, otherwise nothing changes. Each slot uses NGUI color tags, e.g.
    /// name "A" with value 5 gives "[00aaaa]A [aa0000]+5[-]". A null or empty name clears its slot,
    /// so the default arguments leave all four blank.
    /// </summary>
    public void SetValueUIs(string vName_1 = null, int val_1 = 0, string vName_2 = null, int val_2 = 0, string vName_3 = null, int val_3 = 0, string vName_4 = null, int val_4 = 0)
    {
        if (uiLabValues == null)
            return;
        if (uiLabValues.Length < 4)
            return;

        if (!string.IsNullOrEmpty(vName_1))
            uiLabValues[0].text = "[00aaaa]" + vName_1 + " [aa0000]+" + val_1 + "[-]";
        else
            uiLabValues[0].text = string.Empty;
        if (!string.IsNullOrEmpty(vName_2))
            uiLabValues[1].text = "[00aaaa]" + vName_2 + " [aa0000]+" + val_2 + "[-]";
        else
            uiLabValues[1].text = string.Empty;
        if (!string.IsNullOrEmpty(vName_3))
            uiLabValues[2].text = "[00aaaa]" + vName_3 + " [aa0000]+" + val_3 + "[-]";
        else
            uiLabValues[2].text = string.Empty;
        if (!string.IsNullOrEmpty(vName_4))
            uiLabValues[3].text = "[00aaaa]" + vName_4 + " [aa0000]+" + val_4 + "[-]";
        else
            uiLabValues[3].text = string.Empty;
    }

    public void OnClickScreen()
    {
        // The tap goes through dailyLodSystem rather than straight to the UI manager.
        SWDApplication.instance.dailyLodSystem.ExitSpecialPage();
    }
}
