/*
 * Drives the gifting screen, which has a row of hold boxes built from the player's gift items and
 * a set of gift slots the player fills by clicking. Clicking a hold box moves one unit into a gift
 * slot, and clicking a slot moves one unit back. Remaining stock is worked out by subtracting slot
 * counts from inventory in CheckSurplus, so the hold row is rebuilt whenever a box empties. Send
 * packs the first four slots into arrays for the owning Notice_Gifting, and the owner drives Show,
 * ShowNumber, StartDialog and SetOperable to animate the result and lock or unlock input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 送禮介面管理器
/// </summary>
public class Notice_GiftingUIManager : MonoBehaviour 
{
    //子件 : 對話框(每兩個英文字打字間隔時間)
    private string m_DialogContent = string.Empty;                  //對話框文字
    /// <summary>
    /// Number of characters of m_DialogContent currently shown; Update stops typing once it exceeds
    /// the content length.
    /// </summary>
    private int m_DialogContentIndex;

    /// <summary>
    /// Seconds between typed characters; at 0.025 a 40-character line takes about one second.
    /// </summary>
    private const float DIALOG_THRESHOLD = 0.025f;
    /// <summary>
    /// Time accumulated since the last typed character, compared with DIALOG_THRESHOLD in Update.
    /// </summary>
    private float m_CurrThreshold = DIALOG_THRESHOLD;                //當前時間

    //======================================================
    private Notice_Gifting gifting;

    [SerializeField]
    private UISprite uiSprRoleTexture;

    /// <summary>
    /// Gift slots set up in the editor; a slot with guid 0 is free, and Send reads only the first
    /// four.
    /// </summary>
    [SerializeField]
    private List<Notice_GiftingBox> gifts;

    [SerializeField]
    private GameObject holdBoxPrefab;
    /// <summary>
    /// Runtime clones of holdBoxPrefab, one per gift item with stock left; null after ClearHoldBoxs
    /// until CreateHoldBoxs rebuilds it.
    /// </summary>
    private List<Notice_GiftingBox> holds;

    [SerializeField]
    private UIGrid uiGridHold;

    [SerializeField]
    private UIScrollView uiScrVi;

    [SerializeField]
    private UISprite uiSprFavorabilityBar;                          //好感度進度條

    [SerializeField]
    private UILabel uiLabMaxFavorability;                           //介面最大好感度

    [SerializeField]
    private UILabel uiLabCurrFavorability;                          //介面當前好感度

    [SerializeField]
    private Transform mShootTarget;                                  //發射目標

    [SerializeField]
    private GameObject numberPrefab;                                //數值

    [SerializeField]
    private UIAtlas tempAt;

    [SerializeField]
    private GameObject m_DialogBoxGO;                               //子件 : 對話框

    [SerializeField]
    private UILabel m_UILabDialogContent;                           //文字

    [SerializeField]
    private Collider m_ColidButtonSure;                             //案鈕碰撞器-送禮

    /// <summary>
    /// Set through SetOperable; while true, the return, box-click and send handlers all return
    /// early.
    /// </summary>
    private bool m_Sending = false;                                 //開關 : 操作中  ※ 開啟後無法再各項操作

    [SerializeField]
    private UI_FavorabilityBar m_FavorabilityBar;                   //好感度報表

    public UISprite RoleTexture
    {
        get { return uiSprRoleTexture; }
    }

    public Transform shootTarget
    {
        get { return mShootTarget; }
    }

    public void UISwitch(bool sw)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed, so a
        // late call is ignored.
        if (this == null)
            return;

        this.gameObject.SetActive(sw);

        // Started on the application object so the coroutine can run even when sw is false and
        // this GameObject is inactive; after 0.1 seconds it resets hold box scales and refreshes
        // favorability.
        SWDApplication.instance.StartCoroutine(ResetScale());
    }

    /// <summary>
    /// 系統ResetScale
    /// </summary>
    private IEnumerator ResetScale()
    {
        yield return new WaitForSeconds(.1f);

        if(holds != null)
        {
            for (int i = 0; i < holds.Count; i++)
            {
                holds[i].transform.localScale = Vector3.one;
            }
        }

        SetFavorability();
    }

    public void SetGifting(Notice_Gifting gifting)
    {
        this.gifting = gifting;
    }


    /// <summary>
    /// 返回鈕
    /// </summary>
    public void OnClickReturn()
    {
        if (m_Sending)
            return;

        if(gifting != null)
        {
            gifting.CloseUI();
        }
    }

    /// <summary>
    /// 監聽禮物介面
    /// </summary>
    public void ListenGiftBoxs()
    {
        if (gifts == null)
            return;

        for(int a = 0;a < gifts.Count;a++)
        {
            if (gifts[a] == null)
                continue;

            // Gift slots share the hold boxes' click handler; OnClickBox tells them apart by
            // BoxType.
            gifts[a].onClick = OnClickBox;
        }
    }

    /// <summary>
    /// 創建介面(禮物預製物)
    /// </summary>
    public void CreateHoldBoxs()
    {
        // Rebuilds holds from the player's inventory; the prefab stays hidden as a template, and
        // each accepted item gets a clone under the same parent.
        Dictionary<int, S_ItemData> items = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;

        if(items == null)
        {
            SWDApplication.UniWarningDebug("道具列表空值！");
            return;
        }

        if(items.Count == 0)
        {
            SWDApplication.UniWarningDebug("身上未持有道具！");
            ClearHoldBoxs();
            return;
        }

        //檢查 道具是否有效
        if(holdBoxPrefab == null)
        {
            SWDApplication.UniWarningDebug("道具介面預製物未參照！");
            return;
        }

        holdBoxPrefab.SetActive(false);
        holdBoxPrefab.transform.localScale = Vector3.one;

        // Old clones are destroyed first so repeated rebuilds do not stack boxes.
        ClearHoldBoxs();

        holds = new List<Notice_GiftingBox>();

        //從資料中檢查資料
        int iX = 0;

        // Items are skipped when null, absent from the item table, not marked as gifts, not yet
        // past their start date, or left with no surplus.
        foreach (S_ItemData item in items.Values)
        {
            if (item == null)
                continue;

            S_Item_Tmp DBData = GameDataDB.ItemDB.GetData(item.iDBFID);

            //id不存在
            if (DBData == null)
                continue;

            //是否為禮物
            if (DBData.Gifts == 0)
                continue;

            //是否已過使用起始時間
            if (!DBData.IsDateBegin())
                continue;

            // Stock not already placed in a gift slot; an item whose units all sit in slots gets
            // no hold box.
            int surplus = CheckSurplus(item);

            //已沒有剩餘數量
            if(surplus <= 0)
                continue;

            //通過篩選 創建label
            GameObject go = Instantiate(holdBoxPrefab) as GameObject;
            go.transform.parent = holdBoxPrefab.transform.parent;
            go.transform.localScale = Vector3.one;
            // Boxes are laid out left to right 115 units apart, so the third accepted item sits at
            // the prefab position plus 230 on x.
            go.transform.localPosition = holdBoxPrefab.transform.localPosition + new Vector3(115 * iX, 0, 0);
            go.SetActive(true);

            Notice_GiftingBox box = go.GetComponent<Notice_GiftingBox>();

            if(box != null)
            {
                box.guid = DBData.GUID;
                box.SetCount(surplus);

                UIAtlas at = GetUIAtlas(DBData.IconAtlas);

                box.SetICON(DBData.IconSprite, at);

                // Falls back to the template atlas's gem sprite only when the atlas lookup failed
                // and no sprite name is set.
                if (at == null && string.IsNullOrEmpty(DBData.IconSprite))
                    box.SetICON("Icon_Gem", tempAt);

                //監聽按鈕
                box.onClick = OnClickBox;
            }

            // iX counts only accepted items, so skipped entries leave no gaps in the row.
            iX++;

            holds.Add(box);
        }
    }

    /// <summary>
    /// 檢查剩餘數量
    /// </summary>
    private int CheckSurplus(S_ItemData data)
    {
        if (data == null)
            return 0;

        //介面道具未初始化
        if (gifts == null)
            return data.iCount;

        // Subtracts the count of every slot holding the same item id; for example, 5 owned with 2
        // in a slot leaves 3.
        int surplus = data.iCount;

        for(int i = 0;i < gifts.Count;i++)
        {
            if (gifts[i] == null)
                continue;

            if (gifts[i].guid == data.iDBFID)
                surplus -= gifts[i].count;
        }

        return surplus;
    }

    /// <summary>
    /// 取得圖集
    /// </summary>
    private UIAtlas GetUIAtlas(string path)
    {
        return ResourceManager.Instance.GetUI(path);
    }

    /// <summary>
    /// 清理禮物
    /// </summary>
    private void ClearHoldBoxs()
    {
        if (holds == null)
            return;

        for(int i = 0;i < holds.Count;i++)
        {
            if (holds[i] == null)
                continue;

            Destroy(holds[i].gameObject);
            holds[i] = null;
        }

        // With holds null, GetHoldBox returns null and ResetHoldBox takes its empty branch.
        holds = null;
    }

    /// <summary>
    /// 清理送禮區禮物
    /// </summary>
    public void ClearGiftBoxs()
    {
        if (gifts == null)
            return;

        for(int i = 0;i < gifts.Count;i++)
        {
            if (gifts[i] == null)
                continue;

            // Each slot is emptied and hidden; ResetGiftBoxsOrder then refills the slots from the
            // first one.
            gifts[i].ClearBox();
            gifts[i].BoxSwitch(false);
        }
    }

    /// <summary>
    /// 點選 禮物箱
    /// </summary>
    private void OnClickBox(Notice_GiftingBox box)
    {
        if (m_Sending)
            return;

        if(box == null)
        {
            SWDApplication.UniWarningDebug("禮物介面空值");
            return;
        }

        // A hold box moves one unit into the gift area, and a gift slot moves one unit back.
        switch (box.BoxType)
        {
            case Notice_Gifting.EBoxType.Hold:
                AddGift(box);                  //存入 送禮區
                break;

            case Notice_Gifting.EBoxType.Gift:
                AddHold(box);                  //退回 物品區
                break;
        }
    }

    /// <summary>
    /// 放入送禮區
    /// </summary>
    private void AddGift(Notice_GiftingBox holdBox)
    {
        // Refuses any addition once the owner reports favorability is already full, and shows a
        // confirm window instead.
        if(gifting.FavorabilityFull())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Gifting_FavorabilityFull);

            return;
        }

        if (holdBox.count <= 0)
            return;

        // The same item stacks on its existing slot; a new item takes the first slot whose guid is
        // 0, and if none is free nothing moves.
        Notice_GiftingBox giftBox = GetGiftBox(holdBox.guid);

        //送禮區已存在此物件
        if(giftBox != null)
        {
            giftBox.SetCount(giftBox.count + 1);
            holdBox.SetCount(holdBox.count - 1);
        }
        //送禮區不存在此物件
        else
        {
            Notice_GiftingBox newBox = GetNewGiftBox();

            //沒有空餘送禮區
            if(newBox == null)
                return;

            newBox.guid = holdBox.guid;
            newBox.SetCount(1);
            newBox.SetICON(holdBox.sprName, holdBox.uiAtlas);

            holdBox.SetCount(holdBox.count - 1);
        }

        // When the last unit leaves a hold box, ResetHoldBox rebuilds the row and CheckSurplus
        // then drops that item.
        if (holdBox.count <= 0)
            ResetHoldBox();
    }

    /// <summary>
    /// 放回 物品區
    /// </summary>
    private void AddHold(Notice_GiftingBox giftBox)
    {
        // An empty slot moves nothing but still compacts the slots.
        if(giftBox.count <= 0)
        {
            ResetGiftBoxsOrder();
            return;
        }

        Notice_GiftingBox holdBox = GetHoldBox(giftBox.guid);

        //物品區已存在
        if(holdBox != null)
        {
            // The returned unit is added straight to the existing hold box; if the slot empties,
            // the remaining slots are compacted.
            holdBox.SetCount(holdBox.count + 1);
            giftBox.SetCount(giftBox.count - 1);

            if (giftBox.count <= 0)
                ResetGiftBoxsOrder();
        }
        //物品區並未存在
        else
        {
            // The slot count is lowered before CreateHoldBoxs runs, so CheckSurplus sees the unit
            // back in stock and recreates a hold box for it.
            giftBox.SetCount(giftBox.count - 1);

            if (giftBox.count <= 0)
                ResetGiftBoxsOrder();

            CreateHoldBoxs();
        }
    }

    /// <summary>
    /// 重排 禮物區
    /// </summary>
    private void ResetGiftBoxsOrder()
    {
        if (gifts == null)
            return;

        // Copies every occupied slot, in order, into temporary item records, then clears all slots
        // and refills them from index 0 so gaps move to the end: slots A, empty, B become A, B,
        // empty.
        List<S_ItemData> items = new List<S_ItemData>();

        for (int i = 0;i < gifts.Count;i++)
        {
            // A null slot aborts the whole reorder and leaves the slots untouched.
            if (gifts[i] == null)
                return;

            if (gifts[i].guid == 0 || gifts[i].count == 0)
                continue;

            S_ItemData item = new S_ItemData();
            item.iDBFID = gifts[i].guid;
            item.iCount = gifts[i].count;

            items.Add(item);
        }

        ClearGiftBoxs();
        CreateGiftBoxs(items);
    }

    /// <summary>
    /// 重置 物品區
    /// ※檢查物品區是否有數量為零
    /// </summary>
    public void ResetHoldBox()
    {
        //道具區空 清除多餘物件
        if(holds == null || holds.Count == 0)
        {
            ClearHoldBoxs();
            return;
        }

        // Rebuilds the row on the first box whose count has reached zero; a null entry stops the
        // scan without rebuilding.
        for(int i = 0;i < holds.Count;i++)
        {
            if (holds[i] == null)
                return;

            if(holds[i].count == 0)
            {
                CreateHoldBoxs();
                break;
            }
        }
    }

    /// <summary>
    /// 創建 輸送禮物箱
    /// </summary>
    private void CreateGiftBoxs(List<S_ItemData> items)
    {
        if (gifts == null)
            return;

        if (items == null)
            return;

        for (int i = 0;i < gifts.Count;i++)
        {
            // Slots past the number of items stay as ClearGiftBoxs left them.
            if (i > items.Count - 1)
                return;

            S_Item_Tmp DBData = GameDataDB.ItemDB.GetData(items[i].iDBFID);

            // An item id missing from the item table leaves that slot cleared.
            if (DBData == null)
                continue;

            gifts[i].guid = items[i].iDBFID;
            gifts[i].SetCount(items[i].iCount);

            UIAtlas at = GetUIAtlas(DBData.IconAtlas);

            gifts[i].SetICON(DBData.IconSprite, at);
        }
    }

    /// <summary>
    /// 取得 送禮區物件
    /// </summary>
    private Notice_GiftingBox GetGiftBox(int guid)
    {
        if (gifts == null)
            return null;

        return gifts.Find(obj => obj.guid == guid);
    }

    /// <summary>
    /// 取得 物品區物件
    /// </summary>
    private Notice_GiftingBox GetHoldBox(int guid)
    {
        if (holds == null)
            return null;

        return holds.Find(obj => obj.guid == guid);
    }

    /// <summary>
    /// 取得 閒置中的送禮區物件
    /// </summary>
    private Notice_GiftingBox GetNewGiftBox()
    {
        if (gifts == null)
            return null;

        for(int i = 0;i < gifts.Count;i++)
        {
            if (gifts[i] == null)
                continue;

            // A guid of 0 marks a free slot, the same marker ResetGiftBoxsOrder skips.
            if (gifts[i].guid == 0)
                return gifts[i];
        }

        return null;
    }

    /// <summary>
    /// 送出
    /// </summary>
    public void OnClickSend()
    {
        if (m_Sending)
            return;

        Send();
    }

    /// <summary>
    /// 送出
    /// </summary>
    private void Send()
    {
        if (gifts == null)
        {
            SWDApplication.UniWarningDebug("送禮區實例空值！");

            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Gifting_NotSelect);
            return;
        }

        // The arrays sent have exactly four entries, so fewer than four slots is rejected and
        // slots beyond the fourth are ignored.
        if(gifts.Count < 4)
        {
            SWDApplication.UniWarningDebug("送禮區實例數量有誤！");
            return;
        }

        int[] guids = new int[4];
        int[] counts = new int[4];

        bool send = false;

        for(int i = 0;i < 4;i++)
        {
            // A null slot leaves its array entries at 0.
            if (gifts[i] == null)
                continue;

            guids[i] = gifts[i].guid;
            counts[i] = gifts[i].count;

            // Sending needs at least one slot with a positive count; otherwise the not-selected
            // window is shown.
            if (counts[i] > 0)
                send = true;
        }

        if(send)
        {
            gifting.Send(guids, counts);
        }
        else
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Gifting_NotSelect);
        }
    }

    /// <summary>
    /// 設置好感度
    /// </summary>
    public void SetFavorability()
    {
        if (uiLabMaxFavorability != null)
            uiLabMaxFavorability.text = SWDApplication.instance.noticeSystem.gifting.maxFavorability.ToString();

        if(uiLabCurrFavorability != null)
            uiLabCurrFavorability.text = SWDApplication.instance.noticeSystem.gifting.GetCurrNPCFavorability().ToString();

        // Ratio of current to maximum favorability, clamped to 0–1 for the bar; a current value of
        // 30 out of 120 fills a quarter.
        float fPercent = (float)SWDApplication.instance.noticeSystem.gifting.GetCurrNPCFavorability() / (float)SWDApplication.instance.noticeSystem.gifting.maxFavorability;

        fPercent = Mathf.Clamp01(fPercent);

        if (uiSprFavorabilityBar != null)
            uiSprFavorabilityBar.fillAmount = fPercent;

        // The report bar is refreshed for the current NPC id.
        m_FavorabilityBar.SetValue(SWDApplication.instance.noticeSystem.gifting.npcID);
    }

    /// <summary>
    /// 顯示數字
    /// </summary>
    public void ShowNumber(int[] sAddValue)
    {
        if (sAddValue == null)
            return;

        if (numberPrefab == null)
            return;

        for (int i = 0; i < sAddValue.Length; i++)
        {
            // Entries of -1 get no floating number; the rest appear 0.2 seconds apart by index, so
            // entry 3 appears after 0.6 seconds even if earlier ones were skipped.
            if (sAddValue[i] == -1)
                continue;

            GameObject go = Instantiate(numberPrefab) as GameObject;

            go.transform.parent = numberPrefab.transform.parent;
            go.transform.localPosition = numberPrefab.transform.localPosition;
            go.transform.localScale = Vector3.one;

            SWDApplication.instance.StartCoroutine(ExecuteShowNumber(go, i * .2f, sAddValue[i]));
        }

        SetFavorability();
    }

    /// <summary>
    /// 執行 顯示數字
    /// </summary>
    private IEnumerator ExecuteShowNumber(GameObject go, float delay, int value)
    {
        yield return new WaitForSeconds(delay);

        if(go != null)
        {
            go.SetActive(true);
        }

        UILabel uiLabNumber = go.GetComponentInChildren<UILabel>();

        if(uiLabNumber != null)
        {
            // The label is a system sentence format filled with the gained value after a plus
            // sign.
            uiLabNumber.text = string.Format(SentenceManager.GetSystemSentence(9104), " + " + value);
        }

        float waitSec = 1f;

        Animation ani = go.GetComponentInChildren<Animation>();

        // The number stays up for its animation clip length, or one second without an Animation
        // component, and is then destroyed.
        if (ani != null)
            waitSec = ani.clip.length;

        yield return new WaitForSeconds(waitSec);

        if (go != null)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// 顯示禮物
    /// </summary>
    public void Show(int[] sAddValue)
    {
        if (sAddValue == null)
            return;

        for (int i = 0; i < sAddValue.Length; i++)
        {
			// A -1 entry hides its slot; any other value is stored on the slot and launches a copy
			// of the slot icon toward mShootTarget, staggered 0.1 seconds per index.
			if(sAddValue[i] == -1)
			{
				gifts[i].BoxSwitch(false);
			}
			else
			{
				// A slot whose icon is missing or hidden launches nothing.
				if(gifts[i].UiSprICON == null || !gifts[i].UiSprICON.gameObject.activeInHierarchy)
					continue;

				gifts[i].favorability = sAddValue[i];
				
				GameObject bullet = Instantiate(gifts[i].UiSprICON.gameObject) as GameObject;
				
				bullet.transform.parent = gifts[i].UiSprICON.transform.parent;
				bullet.transform.localPosition = gifts[i].UiSprICON.transform.localPosition;
				bullet.transform.localScale = Vector3.one;
				
				// After its local position and scale are copied under the icon's parent, the clone
				// moves one level up the hierarchy; this reparenting keeps its world position.
				bullet.transform.parent = bullet.transform.parent.parent;

				SWDApplication.instance.StartCoroutine(ExecuteShow(bullet.transform, gifts[i], .1f * i));
			}
        }

        SetFavorability();
    }

    /// <summary>
    /// 執行 顯示禮物
    /// </summary>
    private IEnumerator ExecuteShow(Transform bullet, Notice_GiftingBox box, float delay)
    {
        yield return new WaitForSeconds(delay);

        // The slot is emptied once the delay ends, while the copy keeps flying.
        box.ClearBox();

        UISprite uiSpr = bullet.GetComponent<UISprite>();

        Vector3 initPos = bullet.position;
        Vector3 destPos = mShootTarget.position;

        float t = 0;
        // t grows by frame time, so the flight lasts about one second; squaring t eases both move
        // and fade, so at t 0.5 the copy is a quarter of the way along with alpha 0.75.
        while (t < 1)
        {
            t += Time.deltaTime;
            bullet.position = Vector3.Lerp(initPos, destPos, t * t);
            uiSpr.color = Color.white * new Color(1, 1, 1, 1 - t * t);
            yield return 0;
        }

        Destroy(bullet.gameObject);
    }

    #region 對話框
    /// <summary>
    /// 對話框開關
    /// </summary>
    private void DialogBoxSwitch(bool sw)
    {
        if (m_DialogBoxGO != null)
            m_DialogBoxGO.SetActive(sw);
    }

    /// <summary>
    /// 設定 對話框文字
    /// </summary>
    private void SetDialogContent(string content)
    {
        if (m_UILabDialogContent != null)
            m_UILabDialogContent.text = content;
    }

    /// <summary>
    /// 開始對話
    /// </summary>
    public void StartDialog(string content)
    {
        m_DialogContent = content;
        // Restarting at index 0 with the timer at 0 shows the empty string on the next frame, then
        // one more character per threshold interval.
        m_DialogContentIndex = -0;
        SetDialogContent(string.Empty);
        m_CurrThreshold = 0;
        DialogBoxSwitch(true);
    }

    /// <summary>
    /// 系統Update
    /// </summary>
    private void Update()
    {
        // Once the index passes the content length, typing is over and Update does nothing until
        // StartDialog resets it.
        if (m_DialogContentIndex > m_DialogContent.Length)
            return;

        //間隔
        m_CurrThreshold += Time.deltaTime;
    
        if (m_CurrThreshold < DIALOG_THRESHOLD)
            return;

        m_CurrThreshold = 0;

        //計時完畢
        SetDialogContent(m_DialogContent.Substring(0, m_DialogContentIndex));
        m_DialogContentIndex++;

        //最後一個字
        if (m_DialogContentIndex > m_DialogContent.Length)
        {
            // For a 2-character text, index 3 marks the end; it is reported once, because the
            // early return applies from the next frame on.
            gifting.OnDialogFinished();
        }
    }

    /// <summary>
    /// 設置 介面可操作性
    /// </summary>
    public void SetOperable(bool sw)
    {
        // Passing false disables the send button collider and sets m_Sending, which blocks every
        // click handler that checks it.
        m_ColidButtonSure.enabled = sw; //點選後立即關閉送禮按鈕

        m_Sending = !sw;                //操作中開關(1.對話中 2.播送禮中 等可能性)
    }
    #endregion
}
