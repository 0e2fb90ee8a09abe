using UnityEngine;

/// <summary>
/// Reply to a command request, carrying a single strMsg text.
/// </summary>
public class JSONPG_MtoC_GMCommandResult : JSONPG_ResultBase
{
	public string strMsg;
	public JSONPG_MtoC_GMCommandResult ()
	{
	}
}
