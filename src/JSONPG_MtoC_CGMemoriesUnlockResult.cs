using UnityEngine;

/// <summary>
/// Fieldless reply to the request that unlocks a memories DBF record.
/// </summary>
public class JSONPG_MtoC_CGMemoriesUnlockResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_CGMemoriesUnlockResult ()
	{
	}
}
