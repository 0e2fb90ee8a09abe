/*
 * Shows today's and the next day's login reward, each as an icon and a prefixed label inside a
 * group object that SetAllUI turns off when there is no reward. Both buttons clear the login flag
 * and leave the system; the get button passes true where the return button passes false.
 */
using UnityEngine;

public class DailyLog_TodayUI : MonoBehaviour
{
    [SerializeField]
    private UISprite uiSprGetItem;

    [SerializeField]
    private UILabel uiLabGetItem;

    [SerializeField]
    private UISprite uiSprNextItem;

    [SerializeField]
    private UILabel uiLabNextItem;

    [SerializeField]
    private GameObject todayManagerGO;

    [SerializeField]
    private GameObject nextManagerGO;

    public void SetGetItemICON(string sprName)
    {
        if (uiSprGetItem != null)
        {
            uiSprGetItem.spriteName = sprName;
        }
    }

    /// <summary>
    /// The label is system sentence 6010 followed by the name; a nonzero count appends " X n", e.g.
    /// count 3 ends the text with " X 3".
    /// </summary>
    public void SetGetItemName(string iName, int count = 0)
    {
        if (uiLabGetItem != null)
        {
            string pre = SentenceManager.GetSystemSentence(6010);
            if (count == 0)
                uiLabGetItem.text = pre + iName;
            else
                uiLabGetItem.text = pre + iName + " X " + count;
        }
    }

    public void SetNextItemICON(string sprName)
    {
        if (uiSprNextItem != null)
        {
            uiSprNextItem.spriteName = sprName;
        }
    }

    /// <summary>
    /// Same format as SetGetItemName, applied to the next-day label.
    /// </summary>
    public void SetNextItemName(string iName, int count = 0)
    {
        if (uiLabNextItem != null)
        {
            string pre = SentenceManager.GetSystemSentence(6010);
            if (count == 0)
                uiLabNextItem.text = pre + iName;
            else
                uiLabNextItem.text = pre + iName + " X " + count;
        }
    }

    public void TodaySwitch(bool sw)
    {
        if (todayManagerGO != null)
            todayManagerGO.SetActive(sw);
    }

    public void NextSwitch(bool sw)
    {
        if (nextManagerGO != null)
            nextManagerGO.SetActive(sw);
    }

    public void OnClickReturn()
    {
        // The login flag is cleared before the exit call, the same as in OnClickGet.
        SWDApplication.instance.dailyLodSystem.DisableLoginFlag();
        SWDApplication.instance.dailyLodSystem.OnClickExitSystem(false);
    }

    public void OnClickGet()
    {
        SWDApplication.instance.dailyLodSystem.DisableLoginFlag();
        SWDApplication.instance.dailyLodSystem.OnClickExitSystem(true);
    }
}
