/*
 * Connects fan results to the fan UI. Each success or popularity update re-initializes the UI, and
 * OnFansSuccess also plays the views gain and shows a confirm window naming the reward.
 */
using UnityEngine;

public class FansSystem  {
	FansUIManager uiManager;
    public FansSystem()
    {
    
    }
	
	public void SetUIManager(FansUIManager uiManager)
	{
		this.uiManager = uiManager;
		// The UI is initialized as soon as it is set.
		if(this.uiManager != null)
			this.uiManager.Initialize();
	}

	public void OnClickFansButton(ENUM_FansType type) {
	}
	
	public void OnFansSuccess(int add, int rewardGUID) {
        // Total views after the gain, shown alongside the added amount.
        int chTotalViewsValue = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views);

        if (uiManager != null)
        {
			uiManager.PlayMessage(add, chTotalViewsValue);
		}
		if(uiManager != null)
			uiManager.Initialize();

		S_Reward_Tmp rewardData = GameDataDB.RewardDB.GetData(rewardGUID);
		if(rewardData == null)
			return;

		string itemName = string.Empty;
		int count = 1;
		// Only the first non-zero field is named, checked in the order clothes, item, diamond, AP,
		// exp, money. A reward with both a clothes GUID and diamonds names just the clothes.
		if(rewardData.ClothesGUID != 0) {
			S_Clothes_Tmp clothesData = GameDataDB.ClothesDB.GetData(rewardData.ClothesGUID);
			if(clothesData != null)
				itemName = clothesData.Name;
		} else if(rewardData.ItemGUID != 0) {
			S_Item_Tmp itemData = GameDataDB.ItemDB.GetData(rewardData.ItemGUID);
			if(itemData != null)
				itemName = itemData.Name;
		} else if(rewardData.Diamond > 0) {
			itemName = SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_EXP_DIAMOND);
			count = rewardData.Diamond;
		} else if(rewardData.AP > 0) {
			itemName = SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_EXP_AP);
			count = rewardData.AP;
		} else if(rewardData.Exp > 0) {
			string savvy  = S_Savvy.GetSavvyWord(rewardData.ExpType);
			itemName = savvy + SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_EXP_SAVVY);
			count = rewardData.Exp;
		} else if(rewardData.Money > 0) {
			itemName = SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_EXP_MONEY);
			count = rewardData.Money;
		}
		
		// A count of 1 or less uses the sentence without a count, while 50 diamonds uses the
		// format with the name and 50.
		string result = count <= 1 ? string.Format(SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_FANS_REWARD_NO_COUNT), itemName) : 
										string.Format(SentenceManager.GetSystemSentence((int)ENUM_SystemDefine.ENUM_SystemDefine_FANS_REWARD_OF_COUNT), itemName, count);
		
		SWDApplication.instance.ShowConfirmWindow(result);
	}
	
	public void OnPopularityOrLevelUpdate() {
		if(uiManager != null)
			uiManager.Initialize();
	}

}
