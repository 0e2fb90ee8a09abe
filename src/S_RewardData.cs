/// <summary>
/// Holds one reward entry: an item type, ID and count, plus an optional message ID, content text
/// and strActivationCode. IsNormalReward separates plain item grants from entries carrying any of
/// these extras.
/// </summary>
public class S_RewardData
{
    public string ui64Serial;                         //唯一序列号
    public int iRewardGUID;                           //该次奖励ID
    public ENUM_RewardItemType emItemType;            //道具类型
    public int iItemGUID;                             //奖品ID
    public int iItemCount;                            //奖品数量
    public string strName;                            //来自谁
    public int iRewardMessageGUID;                    //邮件内容
    public string strContent;
    public string strActivationCode;                  //密钥

    public S_RewardData()
    {
        Init();
    }

    public void Init()
    {
        // Init leaves every string empty rather than null, so IsNormalReward can read Length
        // directly after Init.
        ui64Serial = string.Empty;
        iRewardGUID = 0;
        emItemType = ENUM_RewardItemType.ENUM_RewardItemType_Clothes;
        iItemGUID = 0;
        iItemCount = 0;
        strName = string.Empty;
        iRewardMessageGUID = 0;
        strContent = string.Empty;
        strActivationCode = string.Empty;
    }

    //检查是否为正常的奖励项目
    public bool IsNormalReward()
    {
        // Any one of a positive message ID, non-empty content or non-empty strActivationCode makes
        // the entry not normal; for example, iRewardMessageGUID 0 with empty strings returns true.
        if (iRewardMessageGUID > 0)
        {
            return false;
        }
        if (strContent.Length > 0)
        {
            return false;
        }
        if (strActivationCode.Length > 0)
        {
            return false;
        }

        return true;
    }
}
