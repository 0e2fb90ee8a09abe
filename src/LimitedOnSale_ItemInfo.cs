using UnityEngine;

/// <summary>
/// Shows the name and icon of one reward inside the limited sale.
/// </summary>
public class LimitedOnSale_ItemInfo : MonoBehaviour {

	//Item info
	public UILabel itemName;
	public UISprite itemIcon;

    [SerializeField]
    private int saleItemGUID;
	
	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Set Item Info
    /// </summary>
    /// <param name="itemGuid">Item GUID</param>
    public void SetItemInfo(int itemGuid)
    {
        saleItemGUID = itemGuid;
        S_Reward_Tmp rewardTmp = GameDataDB.RewardDB.GetData(saleItemGUID);

        // IDs with no reward row leave the name and icon untouched.
        if (rewardTmp != null)
        {
            SWDApplication.instance.rewardSystem.SetRewardInfoForm(saleItemGUID, itemName, itemIcon);
        }
    }
}
