/*
 * Drives one purchase button. InitialPurchaseItem receives a pay-list GUID, loads that row into
 * paylistTmp, and fills the amount, price and icon, along with the month-card and double-amount
 * badges. A click goes through OnClick to PayPurchaseItem, which routes by SDK channel: some
 * channels pay at once, and others store this button in the static instance and request an order.
 * PayAfterGetOrderID and QuickSDKPay both read paylistTmp, so InitialPurchaseItem must have loaded
 * a row before either is used.
 */
using UnityEngine;
using quicksdk;

public class InAppPurchase_PayButton : MonoBehaviour {
	public int payID;	

	public UILabel quantity;
	public UILabel costMoney;
	public GameObject monthCard;
	public GameObject doubleQunatity;
    public UISprite itemIcon;

	/// <summary>
	/// Stays null until InitialPurchaseItem runs, or when the GUID has no row. OnClick checks for
	/// that null.
	/// </summary>
	private S_PayListInGame_Tmp paylistTmp;

    /// <summary>
    /// Holds a single pending button, so a second order request replaces the first.
    /// PayAfterGetOrderID resets it to null.
    /// </summary>
    public static InAppPurchase_PayButton instance = null;

    void Start()
    {
               
    }
	
	void OnClick()
	{
		// A click on a button whose row failed to load only logs a warning.
		if( paylistTmp == null ) 
		{
			SWDApplication.UniWarningDebug( "PayListTmp Null");
			return;
		}
		PayPurchaseItem();
	}
	
	public void InitialPurchaseItem( int guid )
	{
		//先取得對應的物品
		payID = guid;
		
		paylistTmp = GameDataDB.PayListInGameDB.GetData(payID);
		// On a missing row, payID still keeps the GUID, but no label or badge is changed.
		if( paylistTmp == null ) 
		{
			SWDApplication.UniWarningDebug( "PayListTmp Null");
			return;
		}
			
		if( quantity != null )
		{
			// For example, GiveDiamond 60 shows "+60".
			quantity.text = "+" + paylistTmp.GiveDiamond.ToString();
		}
				
		if( costMoney != null )
		{
			// CostCash is appended as it is, followed by the unit text from sentence 160. When
			// that sentence is null or empty, sentence 36354 is used instead.
			string unit = SentenceManager.GetSystemSentence(160);
			if(string.IsNullOrEmpty(unit) == true)
			{
				costMoney.text = paylistTmp.CostCash + SentenceManager.GetSystemSentence(36354);
			}
			else
			{
				costMoney.text = paylistTmp.CostCash + unit;
			}
		}

        if (itemIcon != null)
        {
            itemIcon.spriteName = paylistTmp.Icon_Sprite;
        }

        // With switch 23 on, a month-card row shows its badge while iMonthlyCount is 3 or less and
        // hides it from 4 up. Rows with MonthCard 0 leave the badge as it is. With the switch off,
        // the badge is hidden for every row.
        if ( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_23) == 1)//月卡開關3
        {
            if (paylistTmp.MonthCard > 0)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMonthlyCount > 3)
                {
                    monthCard.SetActive(false);
                }
                else
                {
                    monthCard.SetActive(true);
                }
            }
        }
        else
        {
            monthCard.SetActive(false);
        }

		// DoubleQuantity is the flag index checked in sPayDoubleFlag, and the badge shows while
		// that flag is not set. Rows with DoubleQuantity 0 leave the badge untouched.
		if( paylistTmp.DoubleQuantity > 0 )
		{
			if( !SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPayDoubleFlag.GetFlag(paylistTmp.DoubleQuantity))
			{
				doubleQunatity.SetActive(true);
			}
			else
			{
				doubleQunatity.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Some channels pay at once through tempDataSystem. The rest first ask the server for an order
	/// and store this button in instance for the reply. None and ZALRANEX do nothing.
	/// </summary>
	private void PayPurchaseItem()
	{
		SWDApplication.UniDebug( " 點擊購買 : " + payID);
		switch( SWDApplication.instance.sdkType )
		{
			
		case ENUM_SDKType.ENUM_SDKType_None:
			break;
		case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
			break;
		case ENUM_SDKType.ENUM_SDKType_iqiyi:
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_quicksdk:
			// instance is set before the order request is sent, so the reply side can reach this
			// button.
			instance = this;
			JsonSlot_Store.CreatePayOrder();
			break;
		case ENUM_SDKType.ENUM_SDKType_360:
			instance = this;
			JsonSlot_Store.CreatePayOrder();
			break;
		case ENUM_SDKType.ENUM_SDKType_oppo:			
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_uc:
			instance = this;
			// This branch builds its own order id by joining the GUID, server id, role id and
			// account id with underscores, for example 1001_3_50021_abc. It reads world_tmp
			// without a null check.
			S_WorldList_Tmp world_tmp =  GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());

			string amount = paylistTmp.CostCash;
			string cpOrderID = paylistTmp.GUID + "_" + world_tmp.ServerID.ToString()+ "_"  + SWDApplication.instance.roleSystem.GetRoleID().ToString() + "_"  + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
			// The callback address comes from binding-account row 90103. It stays empty when that
			// row is missing.
			S_BindingAccountType_Tmp accountType = GameDataDB.BindingAccountTypeDB.GetData(90103);
			string callBackURL = string.Empty;
			if(accountType != null)
			{
				callBackURL = accountType.PaymentCheck;
			}
			string serverID = world_tmp.ServerID.ToString();
			JsonSlot_Store.CreatePayOrderForUC(amount,cpOrderID,callBackURL,serverID);
			break;
		case ENUM_SDKType.ENUM_SDKType_vivo:
			instance = this;
			JsonSlot_Store.CreatePayOrderForVivo(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_ysdk:
			instance = this;
			// This branch calls YSDKGetBalance with the row instead of creating an order.
			SWDApplication.instance.YSDKGetBalance(true,paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_mi:
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_huawei:
			instance = this;
			JsonSlot_Store.CreatePayOrder();
			break;
		case ENUM_SDKType.ENUM_SDKType_baidu:			
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_gionee:			
			instance = this;
			JsonSlot_Store.CreatePayOrderForGioneeA(paylistTmp.GUID);
			break;
		case ENUM_SDKType.ENUM_SDKType_lenovo:
			instance = this;
			JsonSlot_Store.CreatePayOrder();
			break;
		case ENUM_SDKType.ENUM_SDKType_coolpad:			
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_meizu:
			
			instance = this;
			JsonSlot_Store.CreatePayOrderForMeizu(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_zq:			
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		case ENUM_SDKType.ENUM_SDKType_guopan:
			instance = this;
			JsonSlot_Store.CreatePayOrder();
			break;
		default:
			SWDApplication.instance.tempDataSystem.Pay(paylistTmp);
			break;
		}
	}
	
	public void PayAfterGetOrderID( string orderID ,string sign = null)
	{
		// Pays using the order id and the optional signature, then clears the pending instance so
		// later replies do not reach this button.
		SWDApplication.instance.tempDataSystem.Pay(paylistTmp, orderID ,sign);
		instance = null;
	}
	
	/// <summary>
	/// Fills the SDK's order record and role record from paylistTmp, the current world and the
	/// current role, using orderID as the CP order id, then starts the payment.
	/// </summary>
	public void QuickSDKPay(string orderID)
	{
		OrderInfo oinfo                 = new OrderInfo();
		oinfo.goodsID                   = paylistTmp.ItemID;          	// (必填) 物品id
		oinfo.goodsName                 = SentenceManager.GetSystemSentence(5);      	// (必填) 物品名称
		if( string.IsNullOrEmpty( paylistTmp.PurchaseNote ) == false )
		{
			oinfo.goodsDesc             = paylistTmp.PurchaseNote;    	//        物品描述
		}
		oinfo.quantifier                = SentenceManager.GetSystemSentence(27);      	// (必填) 道具量词，如 个/把/张, 注意：IOS屏蔽特殊符号
		oinfo.cpOrderID                 = orderID;    // (必填) CP自己后台系统生成订单号,保持唯一性

		// The callback row is looked up by the SDK's channel type. This is the same code the
		// manager uses to filter rows for this channel.
		S_BindingAccountType_Tmp accountType = GameDataDB.BindingAccountTypeDB.GetData(QuickSDK.getInstance().channelType());
		if(accountType != null)
		{
			oinfo.callbackUrl = accountType.PaymentCheck;   // (必填) 发货通知url,用于服务器发货, 在游服务端支付回调与CP服务有交互时CP服务端直接填入服务端地址，不会放置在客户端，杜绝外挂攻击产生
		}
		
		S_WorldList_Tmp world_tmp =  GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
		// Uses the same underscore-joined format as the order id built in PayPurchaseItem.
		string extrasParams = paylistTmp.GUID + "_" + world_tmp.ServerID.ToString()+ "_"  + SWDApplication.instance.roleSystem.GetRoleID().ToString() + "_"  + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
		oinfo.extrasParams              = extrasParams;                                     // (可选) cp想额外上传的参数,cp自己随便扩展使用(充值回调如果不为空会送回cp服务端)

		//金額不同需要調整
		oinfo.price                     = paylistTmp.GiveDiamond / double.Parse(paylistTmp.CostCash);        // （必填）充值游戏币的数量，充值时候的价格*充值的数量=实际花费   --座充2.99 * 60=179
		oinfo.amount					= double.Parse(paylistTmp.CostCash);							// （必填）真实付费的购买金额
		oinfo.count                     = paylistTmp.GiveDiamond;										// (必填) 充值游戏币的数量
		
		GameRoleInfo ginfo              = new GameRoleInfo();
		// serverName comes from the world row's Name, while serverID is the world GUID, not the
		// ServerID used in extrasParams.
		ginfo.serverName                = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID()).Name;            // (必填) 区服名称，不知道或者没有分区分服，则传空 写“1区、2区”或者“合一区、合二区”
		ginfo.serverID                  = SWDApplication.instance.gsScript.GetWorldGUID().ToString();            // (必填) 游戏区服ID，不知道或者没有分区分服，则传空，ios不屏蔽特殊符号
		ginfo.gameRoleName              = SWDApplication.instance.roleSystem.GetRoleName();            // (必填) 游戏角色名
		ginfo.gameRoleID                = SWDApplication.instance.roleSystem.GetRoleID().ToString();              // (必填) 游戏角色ID，ios屏蔽特殊符号
		ginfo.gameRoleBalance           = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();        // (必填) 角色游戏币余额
		ginfo.vipLevel                  = SWDApplication.instance.roleSystem.GetVIPLevel().ToString();           // (必填) 游戏角色VIP等级，如果没有vip系统则默认 vip1
		ginfo.gameRoleLevel             = SWDApplication.instance.roleSystem.GetRole_Level().ToString();        // (必填) 游戏角色等级，如果没有等级，默认1 CP自己拼接成字符串
		ginfo.partyName                 = "";										// (选填) 游戏角色的帮派或者公会名字,没有帮派赋值 "无帮派"
		

		QuickSDK.getInstance().pay(oinfo, ginfo);
		SWDApplication.UniDebug("QuickSDK購買 : " + payID);		
	}
}
