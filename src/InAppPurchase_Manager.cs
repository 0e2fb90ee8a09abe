/*
 * Builds the VIP purchase screen. It shows the player's VIP level and experience progress, then
 * clones the purchaseItem template once for each pay-list row that matches the current SDK channel
 * and passes the row's GUID to the clone. Start runs InitialVipStatus, which calls
 * SetupPurchaseList before it fills the experience bar, so the list is set up even when the VIP
 * level has no table row. Clones are kept in purchaseList, so a later rebuild can destroy them
 * first. OpenOrCloseMainPanel shows or hides the panel and its return button together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppPurchase_Manager : MonoBehaviour
{
	public UILabel currentVip;
	public UIProgressBar currentExp;
	public UILabel expValue;

	public GameObject purchaseItem;
	/// <summary>
	/// x is the horizontal step between columns and y is the vertical offset of the second row. See
	/// the layout in SetupPurchaseList.
	/// </summary>
	public Vector2 itemOffset;

	public GameObject levelupTip;
	public UILabel levelupRemain1;
	public UILabel levelupRemain2;

	public GameObject mainPanel;
	public GameObject returnButton;
	/// <summary>
	/// Holds the clones made by SetupPurchaseList. They are destroyed and the list is cleared at
	/// the start of each rebuild.
	/// </summary>
	List<GameObject> purchaseList = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		InitialVipStatus();
	}

	void InitialVipStatus ()
	{
		int vipLevel = SWDApplication.instance.roleSystem.GetVIPLevel();
		currentVip.text = vipLevel.ToString();

		SetupPurchaseList(); // 設定購買物件

		// 設定經驗值
		S_VipLevel_Tmp currentVipLevel = GameDataDB.VipLevelDB.GetData(vipLevel);

		// When the current level has no row, the label is blanked and the bar is emptied. The
		// level-up tip is left as it is.
		if(currentVipLevel == null)
		{
			expValue.text = string.Empty;
			currentExp.value = 0;
			return;
		}

		int lastExp = S_VipLevel_Tmp.GetNextExp( vipLevel-1);
		int currentExp_int = 0;
		currentExp_int = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipExp;

		int nextLevelExp = 0;

		nextLevelExp = currentVipLevel.Exp;

		// Shows current experience over the current level's Exp threshold. For example, 150/300
		// also gives the bar a value of 150/300 = 0.5.
		expValue.text = currentExp_int.ToString() + "/" + nextLevelExp;
		
		currentExp.value = ( currentExp_int ) / ( (float)nextLevelExp);

		
		//設定距離升級
		S_VipLevel_Tmp nextVipLevel = GameDataDB.VipLevelDB.GetData(vipLevel+1);
		if(nextVipLevel != null)
		{
			// Kept as a float so the division below is not truncated before it is rounded up.
			float diff = currentVipLevel.Exp - SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipExp;

			// 比列提升設定
			int ratio = Convert.ToInt32(Math.Ceiling(( diff / GameDataDB.DefineValueIntDB.GetData( 1501 ).ValueInt )));

			levelupRemain1.text = string.Format(SentenceManager.GetSystemSentence(30000),ratio );
			levelupRemain2.text = string.Format(SentenceManager.GetSystemSentence(30001),(vipLevel + 1) );
		}
		else
		{
			levelupTip.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void SetupPurchaseList()
	{
		
		// Earlier clones are destroyed so that repeated calls do not stack duplicate items.
		if( this.purchaseList.Count > 0 )
		{
			for( int i=0;i<purchaseList.Count;i++)
			{
				GameObject.Destroy( purchaseList[i] );
			}
			purchaseList.Clear();
		}

		// 先把所有要輸出的物品ID撈出來
		
		SortedDictionary<string, S_PayListInGame_Tmp> data_dic = GameDataDB.PayListInGameDB.GetDataDictionary();
		
		List<int> list_guid = new List<int>();

		int iBindingAccount = 0;

		// With no SDK channel, no items are shown. The old clones have already been removed by
		// this point.
		if( SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_None )
		{
			return;
		}
		// iBindingAccount is the channel code that pay-list rows are matched on. QuickSDK reports
		// its own channel type, one channel uses the fixed code 33, and every other channel uses
		// 90000 plus the enum's integer value, so an enum value of 7 gives 90007.
		switch( SWDApplication.instance.sdkType )
		{
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				
				iBindingAccount = quicksdk.QuickSDK.getInstance().channelType(); 
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				iBindingAccount = 33;
				break;
			default:
				iBindingAccount = 90000 + (int)SWDApplication.instance.sdkType;
				break;
		}
		
		
		
		foreach( KeyValuePair<string, S_PayListInGame_Tmp> item in data_dic )
		{
			// A row is listed only when both its BindingAccount and its SdkType match the current
			// channel.
			if( item.Value.BindingAccount == iBindingAccount && item.Value.SdkType == SWDApplication.instance.sdkType )
			{
				list_guid.Add(item.Value.GUID);
			}
		}
		// The numeric sort sets the display order. The dictionary's string keys would put "10"
		// before "2".
		list_guid.Sort();
		
		SWDApplication.UniDebug("PayList Length : " +list_guid.Count );

		//需要有兩個當底，準備排版兩種類型

		int count = 0;

		foreach( int guid in list_guid)
		{
			//開始複製物件
			GameObject tempItem = GameObject.Instantiate(purchaseItem) as GameObject;

			if( tempItem == null )
			{
				return;
			}
			// Clones go under the template's parent, and the template's own position is the layout
			// origin.
			tempItem.transform.parent = purchaseItem.transform.parent;

			tempItem.transform.localScale = new Vector3(1,1,1);

			// Items fill columns two at a time: count 0 and 1 go in column 0, and 2 and 3 go in
			// column 1. For example, count 3 gives row 1 and layout 1, which places the item at x
			// + itemOffset.x and y + itemOffset.y.
			int row = (count)/2;
			int layout = (count)%2;
			
			if( layout == 0 )
			{
				tempItem.transform.localPosition = new Vector3(purchaseItem.transform.localPosition.x+(row*itemOffset.x), purchaseItem.transform.localPosition.y,purchaseItem.transform.localPosition.z);
			}
			else if(layout == 1 )
			{
				tempItem.transform.localPosition = new Vector3(purchaseItem.transform.localPosition.x+(row*itemOffset.x), purchaseItem.transform.localPosition.y+itemOffset.y,purchaseItem.transform.localPosition.z);
			}
			
			tempItem.transform.localScale = new Vector3(1,1,1);
			InAppPurchase_PayButton script = tempItem.GetComponent<InAppPurchase_PayButton>();
			if( script != null )
			{
				// 初始化購買物件
				script.InitialPurchaseItem( guid );
			}
			// Clones are activated explicitly because Instantiate copies the template's active
			// state.
			tempItem.SetActive(true);
			
			purchaseList.Add(tempItem);
			
			count++;
		}
	}
	
	//開啟或關閉購買介面

	public void OpenOrCloseMainPanel(bool open)
	{
		mainPanel.SetActive(open);
		returnButton.SetActive(open);
	}

	public void OpenVipInfoUI()
	{
		SWDApplication.instance.vipSystem.AddVipInfoUI(null);
		// 關閉購買系統
		OpenOrCloseMainPanel(false);
	}

}
