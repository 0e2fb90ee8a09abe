/*
 * Forwards reward UI requests to a RewardManager registered through SetUIManager, and does nothing
 * while none is set. It also fills a label and sprite for a reward record from the game data
 * tables. It decides, from server time and the role's base data, whether the hourly AP handout
 * button should show. OpenSystemUI chooses between rebuilding the reward UI through
 * JsonSlot_Reward and opening the manager's reward table.
 */
using UnityEngine;

public class RewardSystem
{

	public RewardSystem ()
    {
	}

    /// <summary>
    /// Callback kept from OpenSystemUI; a later call without one leaves the earlier callback in
    /// place.
    /// </summary>
    public AutoMessageSystem.OnMessageFinishedHandler onMessageFinished { get; private set; }

    /// <summary>
    /// Null until SetUIManager is called; every forwarding method checks it first.
    /// </summary>
    private RewardManager uiManager;
    
    public void SetUIManager(RewardManager manager)
    {
        uiManager = manager;
    }

    public void SetUncollectedCount()
    {
        if (uiManager != null)
        {
            uiManager.SetUncollectedCount();
        }
    }

    public void OpenSystemUI(AutoMessageSystem.OnMessageFinishedHandler onMessageFinished = null)
    {
        if (onMessageFinished != null)
        {
            this.onMessageFinished = onMessageFinished;
        }
        
        // True when the role reports at least one reward and that count differs from the number of
        // reward entries held in m_PlayerRoleData. For example, 2 reported against 1 held takes
        // this branch, while 2 against 2 opens the table, or does nothing if no manager is set.
        if (SWDApplication.instance.roleSystem.GetRole_RewardDataCount() > 0 && 
            SWDApplication.instance.roleSystem.GetRole_RewardDataCount() !=
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRewardData.Count)
        {
            //資料不同，代表已增加新的獎勵
            //若是玩家的發放獎勵是有數量  且有較多期數未領取
            //這個時機服務端會增發獎勵，此時RewardData可能已經有兩期資料，但尚未收到 RewardTable
            //這樣子的狀況下會擷取UI列的Reward重新制作
            JsonSlot_Reward.OpenRewardUI();
        }
        else if (uiManager != null)
        {
            uiManager.OpenRewardTable();
        }
    }

    public void SetRewardStateGotLast(long ui64Serial)
    {
        if (uiManager != null)
        {
            uiManager.SetRewardStateGotLast(ui64Serial);
        }
    }

    /// <summary>
    /// RewardSystem is not a MonoBehaviour, so the manager's coroutine is started on
    /// SWDApplication.instance instead.
    /// </summary>
    public void YieldSetRewardCount()
    {
        if (uiManager != null)
        {
            SWDApplication.instance.StartCoroutine(uiManager.YieldSetRewardCount());
        }
    }

    public void SetGot(bool sw)
    {
        if (uiManager != null)
        {
            uiManager.got = sw;
        }
    }

    /// <summary>
    /// Fills one label and sprite for a reward, checking in a fixed order: clothes, diamonds, AP,
    /// experience, item, money. The first kind present wins and the method returns. A reward that
    /// matches none of them leaves the widgets unchanged.
    /// </summary>
    public void SetRewardInfoForm(int rewardID, UILabel label, UISprite sprite)
    {
        if (label == null || sprite == null)
        {
            SWDApplication.UniErrorDebug("Label or Sprite Null");
            return;
        }

        // Icon sizes are 100x100 for clothes, 80x80 for experience, and 56x56 for diamonds, AP,
        // items and money.
        Vector2 clothesSize = new Vector2(100, 100), setSize = new Vector2(56, 56);
        Vector2 itemSize = new Vector2(80, 80);
        
        S_Reward_Tmp rewardTmp = GameDataDB.RewardDB.GetData(rewardID);

        if (rewardTmp != null)
        {
            // Clothes win only when both the clothes record and its girl clothes type record
            // exist; otherwise the checks continue with diamonds.
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);
            if (clothesTmp != null)
            {
                S_GirlClothesType_Tmp clothes_GirlClothesType = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
                if (clothes_GirlClothesType != null)
                {

                    sprite.atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
                    sprite.spriteName = clothesTmp.IconPath + clothes_GirlClothesType.PositionIconName;
                    sprite.width = (int)clothesSize.x;
                    sprite.height = (int)clothesSize.y;
                    label.text = clothesTmp.Name;
                    return;
                }
            }
            if (rewardTmp.Diamond > 0)
            {
                sprite.atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite.spriteName = "Title_Gem";
                sprite.width = (int)setSize.x;
                sprite.height = (int)setSize.y;
                label.text = string.Format(SentenceManager.GetSystemSentence(13002), rewardTmp.Diamond.ToString());
                return;
            }
            else if (rewardTmp.AP > 0)
            {
                sprite.atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite.spriteName = "Title_Action";
                sprite.width = (int)setSize.x;
                sprite.height = (int)setSize.y;
                label.text = string.Format(SentenceManager.GetSystemSentence(13003), rewardTmp.AP.ToString());
                return;
            }
            else if (rewardTmp.Exp > 0)
            {
                sprite.atlas = ResourceManager.Instance.GetUI("GiftBox");
                // The sprite name carries the experience type's integer value, so an ExpType of 3
                // selects "Title_Exp_3".
                sprite.spriteName = "Title_Exp_" + (int)rewardTmp.ExpType;
                sprite.width = (int)itemSize.x;
                sprite.height = (int)itemSize.y;
                label.text = S_Savvy.GetSavvyWord(rewardTmp.ExpType) + string.Format(SentenceManager.GetSystemSentence(13004), rewardTmp.Exp.ToString());
                return;
            }
            // An item needs both a positive count and a record in ItemDB; a missing record falls
            // through to the money check.
            if (rewardTmp.ItemCount > 0)
            {
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
                if (itemTmp != null)
                {
                    sprite.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
                    sprite.spriteName = itemTmp.IconSprite;
                    sprite.width = (int)setSize.x;
                    sprite.height = (int)setSize.y;
                    label.text = itemTmp.Name;
                    return;
                }
            }
            if (rewardTmp.Money > 0)
            {
                sprite.atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite.spriteName = "Title_Money";
                sprite.width = (int)setSize.x;
                sprite.height = (int)setSize.y;
                label.text = string.Format(SentenceManager.GetSystemSentence(13001), rewardTmp.Money.ToString());
                return;
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("Reward GUID " + rewardID + " Null");
        }
    }

    public void SwitchSerialRewardPanel(bool sw)
    {
        if (uiManager != null)
        {
            uiManager.SwitchSerialRewardPanel(sw);
        }
    }

    /// <summary>
    /// Scans ProvideAPDB ids 0 to 99 and returns the GUID of the first record whose BeginHour to
    /// EndHour window contains the current server hour, with both ends inclusive. At hour 14, a 12
    /// to 14 record matches. Returns 0 when no record matches.
    /// </summary>
    public int GetProvideAPGUID()
    {
        System.DateTime serverTime = S_Tools.GetServerDateTime();
        int currentHour = serverTime.Hour;
        S_ProvideAP_Tmp provideTmp = null;
        int provideAPGUID = 0;

        for (int i = 0; i < 100; i++)
        {
            provideTmp = GameDataDB.ProvideAPDB.GetData(i);
            if (provideTmp == null)
            {
                continue;
            }
            else if (currentHour < provideTmp.BeginHour)
            {
                continue;
            }
            else if (currentHour > provideTmp.EndHour)
            {
                continue;
            }
            else
            {
                provideAPGUID = provideTmp.GUID;
                break;
            }
        }
        return provideAPGUID;
    }

    public bool CheckProvideAPRedeemed(int provideAPGUID)
    {
        // Redemptions are keyed as day of year times 100 plus GUID. Day 45 with GUID 2 gives 4502,
        // and the slot counts as redeemed once iLastProvideAP is at least that value.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastProvideAP < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay * 100 + provideAPGUID)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the button only when a window is open now (GUID not 0) and that window has not yet
    /// been redeemed.
    /// </summary>
    public bool DisplayButtonByProvideAP()
    {
        int provideAPGUID = GetProvideAPGUID();
        if (provideAPGUID == 0)
            return false;
        if (CheckProvideAPRedeemed(provideAPGUID))
            return false; // 已領取
        return true;
    }

    public void CloseSerialCodeUI()
    {
        if (uiManager != null)
        {
            uiManager.CloseSerialCodeUI();
        }
    }

    public void SetRewardStateDeletLast(long ui64Serial)
    {
        if (uiManager != null)
        {
            uiManager.SetRewardStateDeletLast(ui64Serial);
        }
    }
}
