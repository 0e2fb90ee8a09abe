/*
 * Names three support outcomes: Finish is 0, CostDiamond is 1 and Fail is 2.
 */
using UnityEngine;

public enum ENUM_CloseSupportType
{
	ENUM_CloseSupportType_Finish,				//直接成功
	ENUM_CloseSupportType_CostDiamond,		//花钻成功
	ENUM_CloseSupportType_Fail,					//失败
};
