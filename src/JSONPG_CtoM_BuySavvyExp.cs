using UnityEngine;

/// <summary>
/// Request to buy savvy experience of one type at a stated diamond cost.
/// </summary>
public class JSONPG_CtoM_BuySavvyExp : JSONPG_RequestBase
{
	public ENUM_SavvyType emType;
	public int iCostDiamond;
	public JSONPG_CtoM_BuySavvyExp ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
