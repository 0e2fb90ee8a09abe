using UnityEngine;

/// <summary>
/// Request holding only a bot command type; the matching result type also has an emType field.
/// </summary>
public class JSONPG_CtoM_BotCommand : JSONPG_RequestBase
{
	public ENUM_BotCommandType emType;
	public JSONPG_CtoM_BotCommand ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
