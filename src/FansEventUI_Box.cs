/*
 * Fills one fan-event panel with difficulty stars, refresh-time text, mail text lines, a
 * promise-times label and a row of required-item boxes cloned from a prefab. Callers push each
 * value through its own setter, and most setters log a warning and leave the display unchanged
 * when their label reference is missing. SetNeedItem looks up each required item in the item table
 * and its atlas. It then asks GetBoxInstance for a fresh clone for every item it shows, and the
 * clone's index decides its horizontal offset. Update counts down, frame by frame, the remaining
 * seconds given to SetSurplusSecond.
 */
using UnityEngine;

public class FansEventUI_Box : MonoBehaviour
{
    /// <summary>
    /// Countdown in seconds. Update does nothing while it is zero or below, which is also the state
    /// that the -1 default of SetSurplusSecond produces.
    /// </summary>
    private float m_SurplusSec = 0f;//距離下次刷新、發信剩餘秒數
    /// <summary>
    /// Starts at -1 so that the first whole second Update computes, even 0, differs from it.
    /// </summary>
    private int m_LastShowSec = -1;//上一次顯示剩餘秒數

    [SerializeField]
    private GameObject[] m_DifficultyStarGO;//難易度星星顯示
    [SerializeField]
    private UILabel m_UILabRefreshTime;//刷新時間
    [SerializeField]
    private UILabel m_MailContent_1;//信件內容介面1
    [SerializeField]
    private UILabel m_MailContent_2;//信件內容介面2
    [SerializeField]
    private UILabel m_MailContent_3;//信件內容介面3
    [SerializeField]
    private UILabel m_MailContent_4;//信件內容介面4
    [SerializeField]
    private FansEventUI_NeedItemBox m_NeedItemBoxPrefab;//需求道具顯示預製物
    [SerializeField]
    private UILabel m_UILabPromiseTimes;//保證bOO剩餘次數介面

    /// <summary>
    /// 粉絲事件GUID
    /// </summary>
    public int GUID
    {
        get;
        set;
    }

    /// <summary>
    /// 設置難易度星星顯示
    /// </summary>
    /// <param name="count"></param>
    public void SetStarCount(int count)
    {
        if (m_DifficultyStarGO == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置星數顯示失敗，未設置星數介面參照!");
            return;
        }

        // Star i is shown when count > i, so a count of 3 over five stars lights the first three.
        // A count of 0 or below hides all stars, a count above the array length shows all of them,
        // and null slots are skipped without affecting the others.
        for (int i = 0; i < m_DifficultyStarGO.Length; i++)
        {
            if (m_DifficultyStarGO[i] == null)
            {
                continue;
            }

            m_DifficultyStarGO[i].SetActive(count > i);
        }
    }

    /// <summary>
    /// 設置下次刷新時間時間顯示
    /// </summary>
    /// <param name="str"></param>
    public void SetRefreshTime(string str)
    {
        if (m_UILabRefreshTime == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置下次刷新時間顯示失敗，未設置刷新時間介面參照!");
            return;
        }

        m_UILabRefreshTime.text = str;
    }

    /// <summary>
    /// 設置信件內容之一的玩家名稱
    /// </summary>
    /// <param name="roleName"></param>
    public void SetRoleName(string roleName)
    {
        if (m_MailContent_1 == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置信件內容之一的玩家名稱顯示失敗，未設置玩家名稱介面參照!");
            return;
        }

        // The role name appears where the system-sentence template has its {0} placeholder.
        m_MailContent_1.text = string.Format(SentenceManager.GetSystemSentence(4504), roleName);
    }

    /// <summary>
    /// 設置信件內容
    /// </summary>
    /// <param name="text_1"></param>
    /// <param name="text_2"></param>
    /// <param name="text_3"></param>
    public void SetMailContent(string text_1, string text_2, string text_3)
    {
        // The three texts go to labels 2, 3 and 4 in that order. Each missing label is reported
        // separately, and the other labels are still set.
        if (m_MailContent_2 != null)
        {
            m_MailContent_2.text = text_1;
        }
        else
        { SWDApplication.UniWarningDebug("Warning:設置信件內容之二失敗，未設置信件內容之二介面參照!"); }

        if (m_MailContent_3 != null)
        {
            m_MailContent_3.text = text_2;
        }
        else
        { SWDApplication.UniWarningDebug("Warning:設置信件內容之二失敗，未設置信件內容之二介面參照!"); }

        if (m_MailContent_4 != null)
        {
            m_MailContent_4.text = text_3;
        }
        else
        { SWDApplication.UniWarningDebug("Warning:設置信件內容之二失敗，未設置信件內容之二介面參照!"); }
    }

    /// <summary>
    /// 設置距下次刷新、發信剩餘秒數
    /// </summary>
    /// <param name="sec"></param>
    public void SetSurplusSecond(float sec = -1)
    {
        m_SurplusSec = sec;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // Returns at once when no countdown is running.
        if (m_SurplusSec <= 0)
        { return; }

        //扣除秒數
        m_SurplusSec -= Time.deltaTime;

        //無條件捨去浮點數
        int showSec = Mathf.FloorToInt(m_SurplusSec);

        showSec = Mathf.Max(0, showSec);

        // Only a change in the whole-second value gets past this point, so m_LastShowSec changes
        // at most once per second rather than every frame.
        if (showSec == m_LastShowSec)
        { return; }

        m_LastShowSec = showSec;
    }

    /// <summary>
    /// 設置需求道具
    /// </summary>
    /// <param name="itemGUIDs"></param>
    /// <param name="needCounts"></param>
    public void SetNeedItem(int[] itemGUIDs, int[] needCounts)
    {
        // Counts only the items actually shown, so skipped entries leave no gap in the row.
        int showBoxIndex = 0;
        // If either array is null, nothing is shown.
        if (itemGUIDs == null || needCounts == null)
        { return; }

        for (int i = 0; i < itemGUIDs.Length; i++)
        {
            // The two arrays are paired by index. When needCounts is shorter, the remaining item
            // ids are ignored.
            if (i >= needCounts.Length)
            { return; }

            // Entries with a zero or negative need, an unknown item id or an atlas that cannot be
            // loaded are skipped without using a slot. For example, ids {5,7,9} with counts
            // {2,0,3} produce boxes at offsets 0 and 150.
            if (needCounts[i] <= 0)
            { continue; }

            S_Item_Tmp tmpItem = GameDataDB.ItemDB.GetData(itemGUIDs[i]);

            if (tmpItem == null)
            { continue; }

            UIAtlas atlas = ResourceManager.Instance.GetUI(tmpItem.IconAtlas);

            if (atlas == null)
            { continue; }

            FansEventUI_NeedItemBox showBox = GetBoxInstance(showBoxIndex);

            ItemShowTip.SetItemShowTipComponent(showBox.gameObject, tmpItem.GUID, new Vector3(112, 112));
            
            showBox.SetName(tmpItem.Name);

            showBox.SetIcon(tmpItem.IconSprite, atlas, 80);

            ItemExplainButton explainButton = showBox.gameObject.AddComponent<ItemExplainButton>();
            explainButton.SetData(itemGUIDs[i], ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            
            // Id -2 is checked against the role's money and -1 against its diamonds, and for these
            // only the needed amount is printed, tinted by shortage. Any other id passes the
            // role's held count together with the need, which gives a held/needed text.
            if (itemGUIDs[i] == -2)
            { showBox.SetCount(needCounts[i], SWDApplication.instance.roleSystem.GetRole_Money() < needCounts[i]); }
            else if (itemGUIDs[i] == -1)
            { 
                showBox.SetCount(needCounts[i], SWDApplication.instance.roleSystem.GetRole_Diamond() < needCounts[i]); }
            else
            { showBox.SetCount(SWDApplication.instance.roleSystem.GetItemCount(itemGUIDs[i]), needCounts[i]); }


            showBoxIndex++;
        }
    }

    /// <summary>
    /// 設置每日保證次數
    /// </summary>
    /// <param name="times"></param>
    public void SetPromiseTimes(int times)
    {
        if (m_UILabPromiseTimes != null)
        {
            // Fills the template with the remaining times and a defined value. Nothing is logged
            // if the label is missing.
            m_UILabPromiseTimes.text = string.Format(SentenceManager.GetSystemSentence(4515),times,SentenceManager.GetDefineValueInt(2202));
        }
    }

    /// <summary>
    /// Every call instantiates a new clone under the prefab's parent, and returns null after a
    /// warning when no prefab is set.
    /// </summary>
    private FansEventUI_NeedItemBox GetBoxInstance(int index)
    {
        if (m_NeedItemBoxPrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:取需求道具顯示實例失敗，未設置需求道具預製物!");
            return null;
        }

        FansEventUI_NeedItemBox obj = Instantiate(m_NeedItemBoxPrefab) as FansEventUI_NeedItemBox;
        obj.transform.parent = m_NeedItemBoxPrefab.transform.parent;
        obj.transform.localScale = Vector3.one;
        // Clones sit 150 units apart, to the right of the prefab's local position, so index 2
        // lands at +300 on x.
        obj.transform.localPosition = m_NeedItemBoxPrefab.transform.localPosition + new Vector3(150 * index, 0, 0);
        // Activated explicitly so the clone shows whatever the prefab's own active state is.
        obj.gameObject.SetActive(true);
        return obj;
    }
}
