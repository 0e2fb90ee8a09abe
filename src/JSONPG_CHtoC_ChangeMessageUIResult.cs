/*
 * Reply to a message board UI change; JsonSlot_MessageBoard treats any nonzero iRemoveAllMessages
 * as true.
 */
using UnityEngine;

public class JSONPG_CHtoC_ChangeMessageUIResult : JSONPG_ResultBase
{
	public ENUM_MessageBoardUI emUIType;
	public int iTargetID;
	public int iRemoveAllMessages;
	public JSONPG_CHtoC_ChangeMessageUIResult ()
	{
	}
}
