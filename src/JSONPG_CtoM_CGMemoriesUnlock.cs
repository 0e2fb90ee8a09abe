using UnityEngine;

/// <summary>
/// Request naming one DBF record ID to unlock; the matching result has no fields.
/// </summary>
public class JSONPG_CtoM_CGMemoriesUnlock : JSONPG_RequestBase
{
	public int iDBFID;
	public JSONPG_CtoM_CGMemoriesUnlock ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
