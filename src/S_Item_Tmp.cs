// 道具
public class S_Item_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;               // 道具名字
    public ENUM_ItemType Type;            // 道具归类
    public int MixHeap;               // 相同道具是否合并
    public string Note;               // 功能描述 
    public string CostItemNote;       // 功能限制
    public string IconAtlas;          // 图标Atlas
    public string IconSprite;         // 图标Sprite
    public int Material;              // 原料商店
    public int MaterialValue;         // 原料价格

    public int Gifts;             // 礼物
    public int FavorabilityValue;     // 好感度(赠送的时候根据好感度等级进行计算)
    public int GiftsDate;             // 开启日期
    // 与道具都有关的3个属性
    public ENUM_AbilityType UseType_0; // 照片用途，如果是普通道具，那么对应的是被改变的属性，如果是衣服，对应的是衣服部位
    public int UseValue_0;
    public ENUM_AbilityType UseType_1;
    public int UseValue_1;
    public ENUM_AbilityType UseType_2;
    public int UseValue_2;

    public int ItemLotteryDataGroup; //使用后消耗的道具GROUP

    public int GiftItem;          // 宝箱道具
    public int GiftItemCountMin;           // 宝箱道具数最小值
    public int GiftItemCountMax;           // 宝箱道具最大值

    public int MixItemGUID;//可用于合成物品的素材
    public int CastItemCount;//所需要数量
    public int CastMoney;//所需金钱

    public int FurnitureTypeGUID;//可用来替换的GUID(家具)
    public int ReturnMoney;//返还的金钱(家具)
    public int RoomLv;//房间等级
    public ENUM_AddExpType AddExpType;//Exp类型
    public int AddExpValue;//Exp数值
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// 礼物开启的日期
    /// </summary>
    /// <returns></returns>
    public bool IsDateBegin()
    {
        // A GiftsDate of zero or below means no opening date, so the gift counts as open
        // immediately.
        if (GiftsDate <= 0) return true;
        // Today's server date is packed into a yyyymmdd number, with a four-digit year and then a
        // two-digit month and day, so later days always give larger numbers and a plain numeric
        // comparison orders them.
        System.DateTime now = S_Tools.GetServerDateTime();
        long todayDate = 0;
        // If parsing failed, todayDate would stay 0 and every positive GiftsDate would read as not
        // yet open.
        long.TryParse(now.Year.ToString("0000") + now.Month.ToString("00") + now.Day.ToString("00"), out todayDate);
        // Converting the int through its string gives the same value as a long.
        long openDate = long.Parse(GiftsDate.ToString());
        // GiftsDate is expected in the same yyyymmdd layout; the comparison is inclusive, so the
        // gift opens on that day itself.
        if (todayDate >= openDate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
