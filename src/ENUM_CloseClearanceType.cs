/*
 * Names two clearance outcomes, Finish at 0 and CostDiamond at 1.
 */
using UnityEngine;

public enum ENUM_CloseClearanceType
{
	ENUM_CloseClearanceType_Finish,				//直接成功
	ENUM_CloseClearanceType_CostDiamond,		//花钻解除
};
