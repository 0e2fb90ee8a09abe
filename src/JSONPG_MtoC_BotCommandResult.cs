using UnityEngine;

/// <summary>
/// Reply carrying a bot command type from the same enum as the request.
/// </summary>
public class JSONPG_MtoC_BotCommandResult : JSONPG_ResultBase
{
	public ENUM_BotCommandType emType;
	public JSONPG_MtoC_BotCommandResult ()
	{
	}
}
