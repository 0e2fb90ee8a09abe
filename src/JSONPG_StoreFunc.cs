/*
 * Declares the request and result message classes for item and goods store purchases, store
 * refreshes, shopping carts, name and portrait changes, the special trader, first-pay rewards and
 * several per-channel payment orders. Each CtoM class derives from JSONPG_RequestBase and hands
 * four ints straight to its base constructor, and each MtoC class derives from JSONPG_ResultBase
 * and can be built with no arguments. No class holds logic. A caller creates a request, fills its
 * public fields and sends it, then reads the public fields of the matching result, whose name
 * shares the request's stem.
 */
using UnityEngine;


using LitJson;

// 取得商城道具清單；C -> M
public class JSONPG_CtoM_StoreBuy : JSONPG_RequestBase
{
	public int iDBFID;

	/// <summary>
	/// Passes the four ints to JSONPG_RequestBase unchanged and in the same order. In
	/// JsonSlot_StarAgency, requests built this way get the packet id cast to int, GetRID(),
	/// GetSID() and the player's timestamp.
	/// </summary>
	public JSONPG_CtoM_StoreBuy(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 取得商城道具清單；M -> C
public class JSONPG_MtoC_StoreBuyResult : JSONPG_ResultBase
{
	public int iDBFID;

	/// <summary>
	/// Has an empty body, so every field keeps its default value until something assigns it.
	/// </summary>
	public JSONPG_MtoC_StoreBuyResult()
	{

	}
}

//道具商城购买请求；C -> M
public class JSONPG_CtoM_ItemMallBuy : JSONPG_RequestBase
{
	public int iDBFID;
	public int iCostItemCount;
	/// <summary>
	/// The cost and the buy count are sent as given and are not derived from each other here, so
	/// the caller must keep them consistent.
	/// </summary>
	public int iBuyCount;

	public JSONPG_CtoM_ItemMallBuy(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

//道具商城购买请求；M -> C
public class JSONPG_MtoC_ItemMallBuyResult : JSONPG_ResultBase
{
	public int iDBFID;

	public JSONPG_MtoC_ItemMallBuyResult()
	{

	}
}

/////////////
// 请求獲得限時上架道具的資訊；C -> M
public class JSONPG_CtoM_LimitedOnSell : JSONPG_RequestBase
{
	public int iDBFID;
	public JSONPG_CtoM_LimitedOnSell(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 请求獲得限時上架道具的資訊；M -> C
public class JSONPG_MtoC_LimitedOnSellResult : JSONPG_ResultBase
{
	public int iDBFID;
	public JSONPG_MtoC_LimitedOnSellResult() { }
}

////////////
// 請求完整資料；C -> M
public class JSONPG_CtoM_GoodsStoreData : JSONPG_RequestBase
{
	//StoreType.xlsx
	public int iGoodsStoreDBFID;

	//商城類型編號，用來區分各商城頁面
	public ENUM_GoodsStoreType emGoodsStoreType;

	/// <summary>
	/// Sends both an id and emGoodsStoreType, which lets one request name a particular store page.
	/// </summary>
	public JSONPG_CtoM_GoodsStoreData(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 完整資料回傳；M -> C
public class JSONPG_MtoC_GoodsStoreDataResult : JSONPG_ResultBase
{
	//Store.xlsx
	public int iGoodsStoreGUID;

	//商城類型編號，用來區分各商城頁面
	public ENUM_GoodsStoreType emGoodsStoreType;

	/// <summary>
	/// The result's id field is named iGoodsStoreGUID, unlike the request's iGoodsStoreDBFID, but
	/// both types carry emGoodsStoreType.
	/// </summary>
	public JSONPG_MtoC_GoodsStoreDataResult()
	{

	}
}

// 请求购买；C -> M
public class JSONPG_CtoM_GoodsStoreBuy : JSONPG_RequestBase
{
	public int iGoodsDBFID;
	/// <summary>
	/// iGoodsIndex travels with iGoodsDBFID to pick one position in that store.
	/// </summary>
	public int iGoodsIndex;

	public JSONPG_CtoM_GoodsStoreBuy(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 回傳伺服器端購買是否成功；M -> C
public class JSONPG_MtoC_GoodsStoreBuyResult : JSONPG_ResultBase
{
	/// <summary>
	/// Adds no fields, so success or failure can only be read from the members inherited from
	/// JSONPG_ResultBase.
	/// </summary>
	public JSONPG_MtoC_GoodsStoreBuyResult()
	{

	}
}

////////////
// 話性点数刷新；C -> M
public class JSONPG_CtoM_GoodsStoreRefresh : JSONPG_RequestBase
{
	//ActivityStore.xlsx
	public int iGoodsStoreDBFID;

	//每次刷新的费用
	public int iCostDiamond;
	/// <summary>
	/// The refresh cost is supplied by the caller rather than computed here.
	/// </summary>
	public JSONPG_CtoM_GoodsStoreRefresh(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 話性点数刷新；M -> C
public class JSONPG_MtoC_GoodsStoreRefreshResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_GoodsStoreRefreshResult()
	{

	}
}

////////////
// 請求付款提貨；C -> M
public class JSONPG_CtoM_PaymentDelivery : JSONPG_RequestBase
{
	/// <summary>
	/// Carries nothing beyond the four header values given to the base constructor.
	/// </summary>
	public JSONPG_CtoM_PaymentDelivery(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

// 回傳購買結果；M -> C
public class JSONPG_MtoC_PaymentDeliveryResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_PaymentDeliveryResult()
	{

	}
}

////////////
//  購物車功能;	C -> M
public class JSONPG_CtoM_StoreShoppingCart : JSONPG_RequestBase
{
	//store
	public int[] sStoreDBFID;
	public int iTotalCostDiamond;
	/// <summary>
	/// The two totals are sent alongside the id array and are not summed from it here.
	/// </summary>
	public int iTotalCostMoney;

	public JSONPG_CtoM_StoreShoppingCart(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

////////////
//  購物車功能;	M -> C
public class JSONPG_MtoC_StoreShoppingCartResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_StoreShoppingCartResult()
	{

	}
}

////////////
//玩家更改名字
public class JSONPG_CtoM_ChangeName : JSONPG_RequestBase
{
	public string strRoleName;		//新名子
	/// <summary>
	/// The new name and its diamond cost go in one request.
	/// </summary>
	public int iCostDiamond;

	public JSONPG_CtoM_ChangeName(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

//玩家更改名字
public class JSONPG_MtoC_ChangeNameResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_ChangeNameResult()
	{

	}
}

////////////
//玩家更改頭像;可支付鑽石or金幣
public class JSONPG_CtoM_ChangePortrait : JSONPG_RequestBase
{
	public int iPortraitDBFID;
	public int iCostDiamond;
	/// <summary>
	/// Two cost fields exist so that one request can state a price in either currency.
	/// </summary>
	public int iCostMoney;

	public JSONPG_CtoM_ChangePortrait(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

//玩家更改頭像
public class JSONPG_MtoC_ChangePortraitResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_ChangePortraitResult() { }
}

////////////
//玩家要求購買神秘商店;	C -> M
public class JSONPG_CtoM_OpenSpecialTrader : JSONPG_RequestBase
{
	/// <summary>
	/// Has no payload fields of its own.
	/// </summary>
	public JSONPG_CtoM_OpenSpecialTrader(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

////////////
//  玩家要求獲得神秘商店 資料回覆;	M -> C
public class JSONPG_MtoC_OpenSpecialTraderResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_OpenSpecialTraderResult()
	{

	}
}
/// <summary>
/// Has an empty body, so it exposes only the inherited result members.
/// </summary>
public class JSONPG_MtoC_BuyMonthlyResult : JSONPG_ResultBase { }
public class JSONPG_CtoM_GetFirstPayReward : JSONPG_RequestBase
{
	/// <summary>
	/// Has no payload fields, only the four header values.
	/// </summary>
	public JSONPG_CtoM_GetFirstPayReward(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}
public class JSONPG_MtoC_GetFirstPayRewardResult : JSONPG_ResultBase { }

public class JSONPG_CtoM_CreatePayOrder : JSONPG_RequestBase
{
	public JSONPG_CtoM_CreatePayOrder(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}

public class JSONPG_MtoC_CreatePayOrderResult : JSONPG_ResultBase
{
	/// <summary>
	/// strOrder is the only field this result adds.
	/// </summary>
	public string strOrder;
}
public class JSONPG_MtoC_BuyToWinResult : JSONPG_ResultBase { }

// Meizu
public class JSONPG_CtoM_CreatePayOrderForMeizu : JSONPG_RequestBase
{
	/// <summary>
	/// Every field here is a string, prices and amounts included, so values are sent in whatever
	/// text form the caller assigns.
	/// </summary>
	public string buy_amount;
	public string pay_type;
	public string product_body;
	public string product_id;
	public string product_per_price;
	public string product_subject;
	public string product_unit;
	public string total_price;
	public string uid;
	public string user_info;

	public JSONPG_CtoM_CreatePayOrderForMeizu(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
/// <summary>
/// Repeats all ten request fields and adds cp_order_id, create_time and sign.
/// </summary>
public class JSONPG_MtoC_CreatePayOrderForMeizuResult : JSONPG_ResultBase
{
	public string buy_amount;
	public string pay_type;
	public string product_body;
	public string product_id;
	public string product_per_price;
	public string product_subject;
	public string product_unit;
	public string total_price;
	public string uid;
	public string user_info;
	public string cp_order_id;
	public string create_time;
	public string sign;
}

// VIVO
public class JSONPG_CtoM_CreatePayOrderForVivo : JSONPG_RequestBase
{
	// 商户在自己商城系统生成的唯一订单编号，要求满足不能重复的规则，最大长度32字节，该字段透传给支付系统。
	public string cpOrderNumber;

	// 用于透传给CP的信息，长度不能超过100
	public string extInfo;

	// 后台通知服务器的回调地址，用于接收支付结果异步通知，该地址需要提前配置并且地址之前需要报备；
	public string notifyUrl;

	// 商品价格，单位为人民币，单位是元。最小为0.01元，最大为49999.99元，仅支持精确到小数点后两位
	public string orderAmount;

	// 订单的描述
	public string orderDesc;

	// 订单的标题
	public string orderTitle;

	/// <summary>
	/// The constructor only forwards the header values; the order fields above must be set
	/// afterwards.
	/// </summary>
	public JSONPG_CtoM_CreatePayOrderForVivo(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_CreatePayOrderForVivoResult : JSONPG_ResultBase
{
	// 错误信息由服务器返回 支付过程中会出錯出錯的情況，可能返回詳細錯誤原因
	public string orespMsg;

	/// <summary>
	/// These two strings come back together with orespMsg.
	/// </summary>
	public string accessKey;
	public string orderNumber;
}

// Coolpad
public class JSONPG_CtoM_CreatePayOrderForCoolpad : JSONPG_RequestBase
{
	public string waresid;
	public string waresname;
	/// <summary>
	/// The price is a string here as well, not a number.
	/// </summary>
	public string price;
	public string cpprivateinfo;
	public string notifyurl;

	public JSONPG_CtoM_CreatePayOrderForCoolpad(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_CreatePayOrderForCoolpadResult : JSONPG_ResultBase
{
	// 错误信息由服务器返回 支付过程中会出錯出錯的情況，可能返回詳細錯誤原因
	public string orespMsg;

	/// <summary>
	/// transid is the only field beyond orespMsg.
	/// </summary>
	public string transid;
}

public class JSONPG_CtoM_CreatePayOrderForGioneeA : JSONPG_RequestBase
{
	/// <summary>
	/// This request sends just one id.
	/// </summary>
	public int iDBFID;

	public JSONPG_CtoM_CreatePayOrderForGioneeA(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_CreatePayOrderForGioneeAResult : JSONPG_ResultBase
{
	/// <summary>
	/// The result echoes iDBFID and adds three strings.
	/// </summary>
	public int iDBFID;
	public string strOrder;
	public string strOrderTime;
	public string strPK;
}

public class JSONPG_CtoM_CreatePayOrderForGioneeB : JSONPG_RequestBase
{
	/// <summary>
	/// These five fields have the same names as the parameters of InitOrder.RsaSign.
	/// </summary>
	public string deal_price;
	public string notify_url;
	public string out_order_no;
	public string subject;
	public string submit_time;

	/// <summary>
	/// InitOrder.RsaSign can produce a value for this field. It joins api_key, deal_price, the
	/// fixed deliver_type "1", notify_url, out_order_no, subject, submit_time and deal_price again
	/// into one string. It then signs the UTF-8 bytes with SHA-1 using a PKCS#8 PEM private key and
	/// Base64-encodes the result. For example, with deal_price "6.00" the string starts with
	/// api_key followed by "6.001" and ends with "6.00".
	/// </summary>
	public string sign;

	public int iDBFID;

	public JSONPG_CtoM_CreatePayOrderForGioneeB(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_CreatePayOrderForGioneeBResult : JSONPG_ResultBase
{
	public string orespMsg;
	/// <summary>
	/// api_key, out_order_no and submit_time share their names with inputs that RsaSign
	/// concatenates.
	/// </summary>
	public string api_key;
	public string out_order_no;
	public string submit_time;
}

// UC
public class JSONPG_CtoM_CreatePayOrderForUC : JSONPG_RequestBase
{
	public string amount;               // 订单金额，支持最多两位小数，请务必与customsInfos中的金額保持一致，否则无法通过金额校驗
	public string callbackInfo;			// 回调信息：游戏方自定义数据，充值成功后，由UC游戏SDK原样传给游戏服务端，仅支持传入字符类型的数据
	public string notifyUrl;			// 回调地址
	public string serverId;				// 区服ID

	public JSONPG_CtoM_CreatePayOrderForUC(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
/// <summary>
/// Returns an order id and a signature together.
/// </summary>
public class JSONPG_MtoC_CreatePayOrderForUCResult : JSONPG_ResultBase
{
	// 用于透传UC游戏侧生成的订单号
	public string sOrderID;

	// 簽名。用於驗證參數
	public string sSign;
}

// 騰訊應用寶
public class JSONPG_CtoM_PayForYsdk : JSONPG_RequestBase
{
	/// <summary>
	/// Besides the four credential strings that the balance request also sends, this request
	/// carries an enum type, an id and a diamond count.
	/// </summary>
	public ENUM_PayForYsdkType emPayForYsdkType;
	public int iDBFID;
	public int iDiamond;
	public string openid;
	public string openkey;
	public string pf;
	public string pfkey;

	public JSONPG_CtoM_PayForYsdk(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_PayForYsdkResult : JSONPG_ResultBase
{
	// 错误信息由服务器返回 支付过程中会出錯出錯的情況，可能返回詳細錯誤原因
	public string orespMsg;
}
public class JSONPG_CtoM_GetBalanceForYsdk : JSONPG_RequestBase
{
	/// <summary>
	/// These are the same four credential strings that JSONPG_CtoM_PayForYsdk sends.
	/// </summary>
	public string openid;
	public string openkey;
	public string pf;
	public string pfkey;

	public JSONPG_CtoM_GetBalanceForYsdk(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}
public class JSONPG_MtoC_GetBalanceForYsdkResult : JSONPG_ResultBase
{
	// 错误信息由服务器返回 支付过程中会出錯出錯的情況，可能返回詳細錯誤原因
	public string orespMsg;

	// 可用余额，单位为Q币。
	public int save_amt;
}

// 限時商店
public class JSONPG_CtoM_LimtedStoreBuy : JSONPG_RequestBase
{
	public int iDBFID;
	/// <summary>
	/// iStoreArrayIndex is sent together with iDBFID to name one slot.
	/// </summary>
	public int iStoreArrayIndex;
	public int iCostItemCount;

	public JSONPG_CtoM_LimtedStoreBuy(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{

	}
}
public class JSONPG_MtoC_LimtedStoreBuyResult : JSONPG_ResultBase
{
	/// <summary>
	/// The result carries back only iDBFID.
	/// </summary>
	public int iDBFID;
	public JSONPG_MtoC_LimtedStoreBuyResult()
	{

	}
}
