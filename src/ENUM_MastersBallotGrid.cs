/*
 * Left is slot 0 and Right is slot 1 in the grid; Max is 2, their count.
 */
using UnityEngine;

/// <summary>
/// 已投票的列表格子
/// </summary>
public enum ENUM_MastersBallotGrid
{
	ENUM_MastersBallotGrid_Left,
	ENUM_MastersBallotGrid_Right,
	ENUM_MastersBallotGrid_Max,
};
