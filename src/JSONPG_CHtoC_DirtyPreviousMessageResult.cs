/*
 * Fieldless reply to DirtyPreviousMessage, carrying nothing beyond what JSONPG_ResultBase holds.
 */
using UnityEngine;

public class JSONPG_CHtoC_DirtyPreviousMessageResult : JSONPG_ResultBase
{
	public JSONPG_CHtoC_DirtyPreviousMessageResult ()
	{
	}
}
