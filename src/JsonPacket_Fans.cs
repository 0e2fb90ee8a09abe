/*
 * Defines the request and result message pairs for the fans features: viewing fan events, taking
 * one, refreshing the list, running one and claiming a charge reward. Each request class inherits
 * JSONPG_RequestBase and only forwards packet ID, RID, SID and timestamp to it. JsonSlot_Fans
 * fills each request's own payload fields after construction. Each result class inherits
 * JSONPG_ResultBase, whose Result code the handlers compare with success codes from
 * ENUM_Error_Code; some results add fields that the handlers read.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

// ============================================================================
//
// 粉絲事件
//
// ============================================================================

// ----------------------------------------------------------------------------
//
// 瀏覽粉絲事件(JSONPG_CtoM_GetFansInfo)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_GetFansInfoResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_GetFansInfo : JSONPG_RequestBase                                 
{
    /// <summary>
    /// Carries no payload beyond the base header; JsonSlot_Fans.GetFansInfo builds it with the
    /// ENUM_JSONPG_CtoM_GetFansInfo packet ID.
    /// </summary>
    public JSONPG_CtoM_GetFansInfo(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

/// <summary>
/// Adds nothing to the base; its handler only checks Result before calling
/// fansEventSystem.OnGetFansInfoSuccess.
/// </summary>
public class JSONPG_MtoC_GetFansInfoResult : JSONPG_ResultBase
{
}


// ----------------------------------------------------------------------------
//
// 接受粉絲事件(JSONPG_CtoM_TakeFans)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_TakeFansResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------
// iFansEventGUID       粉絲事件流水號
// emType               接受粉絲事件類型
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_TakeFans : JSONPG_RequestBase                                 
{
    public int iFansEventGUID;                  
    public ENUM_TakeFansType emType;
    /// <summary>
    /// Diamond cost of this take request, copied from the costDiamond argument of
    /// JsonSlot_Fans.TakeFans; the class does no check on it.
    /// </summary>
    public int iCostDiamond;

    public JSONPG_CtoM_TakeFans(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

/// <summary>
/// The handler reads only Result and compares it with ENUM_Error_Code_FansPromiseSuccess rather
/// than the general success code.
/// </summary>
public class JSONPG_MtoC_TakeFansResult : JSONPG_ResultBase
{
    public int iFansEventGUID;
}

// ----------------------------------------------------------------------------
//
// 刷新新粉絲列表(JSONPG_CtoM_RefreshFansList)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_RefreshFansListResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------
// emType               刷新新粉絲列表類型
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_RefreshFansList : JSONPG_RequestBase                                 
{
    public ENUM_RefreshFansType emType;
    /// <summary>
    /// Diamond cost, copied from the iCostDiamond argument of JsonSlot_Fans.RefreshFansList.
    /// </summary>
    public int iCostDiamond;

    public JSONPG_CtoM_RefreshFansList(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

/// <summary>
/// Result may be either the refresh-list or the clear-list success code; the handler treats both as
/// success.
/// </summary>
public class JSONPG_MtoC_RefreshFansListResult : JSONPG_ResultBase
{
}

// ----------------------------------------------------------------------------
//
// 執行粉絲事件(JSONPG_CtoM_RunFans)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_RunFansResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------
// iFansEventGUID       粉絲事件流水號
// emType               執行粉絲事件類型
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_RunFans : JSONPG_RequestBase                                 
{
    public int iFansEventGUID;                  
    public ENUM_RunFansType emType;
    /// <summary>
    /// Diamond cost, copied from the costDiamond argument of JsonSlot_Fans.RunFans.
    /// </summary>
    public int iCostDiamond;

    public JSONPG_CtoM_RunFans(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_RunFansResult : JSONPG_ResultBase
{
    public int iFansEventGUID;
    /// <summary>
    /// Passed to fansEventSystem.OnGiftSelectSuccess when Result is the general success code.
    /// </summary>
    public int iRewardIndex;
}

// ----------------------------------------------------------------------------
//
// 粉絲儲值獎勵(JSONPG_CtoM_FansChargeReward)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_FansChargeRewardResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------
// iFansEventGUID       粉絲事件流水號
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_FansChargeReward : JSONPG_RequestBase                                 
{
    public int iFansEventGUID;                  

    public JSONPG_CtoM_FansChargeReward(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_FansChargeRewardResult : JSONPG_ResultBase
{
    public int iFansEventGUID;
    /// <summary>
    /// Passed to fansEventSystem.OnGiftSelectSuccess, the same call that the run-fans result makes.
    /// </summary>
    public int iRewardIndex;
}
