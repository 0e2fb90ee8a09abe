
/*
 * Declares the message shapes for using an item, mixing an item and broadcasting a lottery reward.
 * Each client request derives from JSONPG_RequestBase and passes its four constructor values
 * straight to that base. Each reply derives from JSONPG_ResultBase and has a parameterless
 * constructor. Only item use and item mixing have a reply type here.
 */
#region JSONPG_CtoM_UseItem
public class JSONPG_CtoM_UseItem : JSONPG_RequestBase
    {
        public int iItemDBFID;
        public int iCount;

        public JSONPG_CtoM_UseItem(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
        {
        }
    }
    #endregion

    #region JSONPG_MtoC_UseItemResult

    /// <summary>
    /// Reply to item use. Besides the item ID and a value, it returns two int arrays, which stay
    /// null unless they are filled.
    /// </summary>
    public class JSONPG_MtoC_UseItemResult : JSONPG_ResultBase
    {
        public int iItemDBFID;
        public int iValue;
        public int[] sLotteryDataGUID;
        public int[] sAlternates;

        public JSONPG_MtoC_UseItemResult()
        {
        }
    }
    #endregion

    #region JSONPG_CtoM_MixItem

    public class JSONPG_CtoM_MixItem : JSONPG_RequestBase
    {
        public int iItemDBFID;
        public int iCount;

        public JSONPG_CtoM_MixItem(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
        {
        }
    }
    #endregion

    #region JSONPG_MtoC_MixItemResult

    public class JSONPG_MtoC_MixItemResult : JSONPG_ResultBase
    {
        public int iItemDBFID;

        public JSONPG_MtoC_MixItemResult()
        {
        }
    }
    #endregion

    #region JSONPG_CtoM_ItemLotterRewardBroadcast

    public class JSONPG_CtoM_ItemLotterRewardBroadcast : JSONPG_RequestBase
    {
        public int iItemGUID;
        public int[] sItemLotteryDataGUID;

        public JSONPG_CtoM_ItemLotterRewardBroadcast(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
        {
        }
    }
    #endregion
