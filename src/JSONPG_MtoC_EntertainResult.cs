using UnityEngine;

/// <summary>
/// Fieldless reply to the request that names a target role.
/// </summary>
public class JSONPG_MtoC_EntertainResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_EntertainResult ()
	{
	}
}
