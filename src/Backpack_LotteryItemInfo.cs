/*
 * Drives the panel for opening a lottery item. OpenUI stores the item template and calls
 * SetUIInfo, which reads the player's owned count from the role system's item dictionary and
 * enables the draw-one and draw-ten buttons to match. A click sets a short lock in OnClickBtn,
 * which Update counts down, and then sends the use request through JsonSlot_Item.UseItem. When
 * results come back, OpenLotteryResult spawns a result window beside this panel and refreshes the
 * counts. m_ItemData is set only by OpenUI, so that call comes before the click handlers and the
 * result window.
 */
using UnityEngine;
using LitJson;

public class Backpack_LotteryItemInfo : MonoBehaviour
{
    /// <summary>
    /// 遊戲設定避免快速點擊的秒數
    /// </summary>
    const float MAX_TIME = 0.5f;
    /// <summary>
    /// 抽一次的標籤
    /// </summary>
    [SerializeField]
    UILabel m_UseOneBtnLabel = null;

    /// <summary>
    /// 抽十次的標籤
    /// </summary>
    [SerializeField]
    UILabel m_UseTenBtnLabel = null;

    /// <summary>
    /// 一次按鈕
    /// </summary>
    [SerializeField]
    UIButton m_UseOneButton = null;

    /// <summary>
    /// 十次按鈕
    /// </summary>
    [SerializeField]
    UIButton m_UseTenButton = null;

    /// <summary>
    /// 顯示物品數量
    /// </summary>
    [SerializeField]
    UILabel m_OwnCountLabel = null;

    /// <summary>
    /// 顯示物品名稱
    /// </summary>
    [SerializeField]
    UILabel m_ItemNameLabel = null;
    
    /// <summary>
    /// 物品圖片
    /// </summary>
    [SerializeField]
    UISprite m_ItemSprite = null;

    /// <summary>
    /// 抽獎商品樣板資料
    /// </summary>
    S_Item_Tmp m_ItemData = null;

    /// <summary>
    /// 經過點擊間隔時間
    /// </summary>
    float m_Time = 0.0f;

    /// <summary>
    /// 鎖定點擊開關
    /// </summary>
    bool m_IsLock = false;

    /// <summary>
    /// 外部開啟介面
    /// </summary>
    /// <param name="iDBFItemData"></param>
    public void OpenUI( S_Item_Tmp iDBFItemData)
    {
        // A null template returns before anything changes, so the previous item, labels and
        // visibility all stay as they were.
        if (null == iDBFItemData)
        {
            return;
        }

        m_ItemData = iDBFItemData;

        SetUIInfo();

        gameObject.SetActive(true);
        // Clearing the lock lets a freshly opened panel take a click at once, even if a lock from
        // an earlier draw had not yet run out.
        m_IsLock = false;
    }

    /// <summary>
    /// 設定介面內的資料
    /// </summary>
    public void SetUIInfo()
    {
        // Without a template there is nothing to look up, so labels and buttons keep whatever they
        // showed before.
        if (null == m_ItemData)
        {
            return;
        }

        S_ItemData aItemData = null;

        //初始化按扭
        SetTenTimesButton(false);
        // Both buttons start disabled so that only the count checks below turn them back on. A
        // zero or negative count leaves both off.
        SetOneTimeButton(false);

        // The owned count is looked up by the template GUID in the player's item dictionary, the
        // same key the click handlers and the use request use.
        if ( SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(m_ItemData.GUID))
        {
            aItemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[m_ItemData.GUID];
            m_OwnCountLabel.text = aItemData.iCount.ToString();
            //防呆
            if( aItemData.iCount.Equals( 0 ) )
            {

            }
            else if (10 > aItemData.iCount && 0 < aItemData.iCount)
            {
                // Counts from 1 to 9 allow only a single draw. For example, 7 enables draw one and
                // leaves draw ten disabled.
                SetOneTimeButton(true);
                
            }
            else if( 10 <= aItemData.iCount)
            {
                // Ten or more allows both. For example, 12 enables draw one and draw ten.
                SetOneTimeButton(true);
                SetTenTimesButton(true);
            }

        }
        else
        {
            // When the item is not in the inventory, the label shows 0 and both buttons stay
            // disabled from the reset above.
            m_OwnCountLabel.text = "0";
        }

        // Both labels fill system sentence 13007 with sentence 11004 followed by the draw count,
        // so the two texts differ only in "1" or "10".
        m_UseOneBtnLabel.text = string.Format(SentenceManager.GetSystemSentence(13007), SentenceManager.GetSystemSentence(11004) + "1" );
        m_UseTenBtnLabel.text = string.Format(SentenceManager.GetSystemSentence(13007), SentenceManager.GetSystemSentence(11004) + "10");
        m_ItemNameLabel.text = m_ItemData.Name;
        // The atlas is fetched by name from ResourceManager before the sprite name is set, so the
        // sprite is looked up in the item's own atlas.
        m_ItemSprite.atlas = ResourceManager.Instance.GetUI(m_ItemData.IconAtlas);
        m_ItemSprite.spriteName = m_ItemData.IconSprite;

    }
    
    /// <summary>
    /// 設定一次的按鈕是否能按下
    /// </summary>
    /// <param name="iIsEnable"></param>
    public void SetOneTimeButton(bool iIsEnable)
    {
            // The visual state and the BoxCollider are switched together. The collider is what
            // lets NGUI deliver clicks, so the disabled look alone would not stop presses.
            if (false == iIsEnable)
            {
                m_UseOneButton.SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                m_UseOneButton.SetState(UIButtonColor.State.Normal, true);
            }
            m_UseOneButton.GetComponent<BoxCollider>().enabled = iIsEnable;
    }

    /// <summary>
    /// 設定十次的按鈕是否能按下
    /// </summary>
    /// <param name="iIsEnable"></param>
    public void SetTenTimesButton(bool iIsEnable)
    {
            // Same pairing of visual state and collider as SetOneTimeButton, applied to the
            // draw-ten button.
            if (false == iIsEnable)
            {
                m_UseTenButton.SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                m_UseTenButton.SetState(UIButtonColor.State.Normal, true);
            }
            m_UseTenButton.GetComponent<BoxCollider>().enabled = iIsEnable;
    }

    /// <summary>
    /// 外部呼叫開抽結果
    /// </summary>
    /// <param name="iRewardIDs"></param>
    /// <param name="iAlternates"></param>
    public void OpenLotteryResult(int[] iRewardIDs, int[] iAlternates , int iRagularGUID , int iRagularCount )
    {
        // If the result prefab cannot be loaded, nothing is shown and the counts are not
        // refreshed.
        GameObject spawnObject = ResourceManager.Instance.GetGameObjectPrefab("ItemLotteryResult");
        if (null == spawnObject)
        {
            return;
        }

        GameObject spawnItem = Instantiate(spawnObject) as GameObject;
        // The window goes under the same parent as this panel. Setting transform.parent keeps the
        // world scale, so the local scale is reset to 1 afterwards.
        spawnItem.transform.parent = gameObject.transform.parent;
        spawnItem.transform.localScale = new Vector3(1f, 1f, 1f);
        
        Backpack_LotteryResult lotteryResult = spawnItem.GetComponent<Backpack_LotteryResult>();
        lotteryResult.Initial(iRewardIDs, iAlternates, m_ItemData, iRagularGUID , iRagularCount );

        // After the result window is built, the owned count and the button states are read again
        // from the role data.
        SetUIInfo();
   }

    /// <summary>
    /// Unity 自帶，每楨呼叫
    /// </summary>
    void Update()
    {
        // m_Time starts at MAX_TIME and loses each frame's delta. The lock clears once it drops
        // below zero, which is about half a second, or roughly 30 frames at 60 fps.
        if (true == m_IsLock)
        {
            m_Time -= Time.deltaTime;
            if (0.0f > m_Time)
            {
                m_IsLock = false;
            }
        }
    }
    
    /// <summary>
    /// 按下抽一次
    /// </summary>
    public void ClickOneTimes()
    {
        if (true == m_IsLock)
        {
            return;
        }

        // The count is read again at click time rather than trusting the button state set by
        // SetUIInfo.
        S_ItemData aItemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[m_ItemData.GUID];

        if (aItemData.iCount >= 1)
        {
            //鎖住按鈕一小段時間，以免客戶端傳送太多次訊息給後端
            OnClickBtn(1);
        }
    }

    /// <summary>
    /// 按下抽十次
    /// </summary>
    public void ClickTenTimes()
    {
        if (true == m_IsLock)
        {
            return;
        }

        if (null == m_ItemData)
        {
            return;
        }

        S_ItemData aItemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[m_ItemData.GUID];

        // A ten-draw needs at least 10 items; with 9, the click does nothing.
        if (aItemData.iCount >= 10)
        {
            //鎖住按鈕一小段時間，以免客戶端傳送太多次訊息給後端
            OnClickBtn(10);
        }
    }

    /// <summary>
    /// 按下抽獎按鈕
    /// </summary>
    /// <param name="iCount"></param>
    void OnClickBtn(int iCount)
    {
        // The lock is set before the request is sent, so further clicks are rejected by the Click
        // methods until Update clears it.
        m_IsLock = true;
        m_Time = MAX_TIME;
        // The request carries the template GUID and the number of draws, either 1 or 10.
        JsonSlot_Item.UseItem(m_ItemData.GUID,iCount);
    }

    /// <summary>
    /// 點擊查看抽獎獎勵列表
    /// </summary>
    private void OpenLotteryRewardList()
    {
        if (null == m_ItemData)
        {
            return;
        }

        // Like the result window, the reward list is spawned under this panel's parent, with its
        // scale reset to 1. It is then handed the template's lottery data group.
        GameObject spawnObject = ResourceManager.Instance.GetGameObjectPrefab("ItemLotteryRewardList");
        if (null == spawnObject)
        {
            return;
        }
        //產生Prefab
        GameObject spawnItem = Instantiate(spawnObject) as GameObject;
        spawnItem.transform.parent = gameObject.transform.parent;
        spawnItem.transform.localScale = new Vector3(1f, 1f, 1f);
        //初始化頁面
        Backpack_LotteryListPage lotteryListPage = spawnItem.GetComponent<Backpack_LotteryListPage>();
        lotteryListPage.Initial(m_ItemData.ItemLotteryDataGroup, m_ItemData);

    }

}
