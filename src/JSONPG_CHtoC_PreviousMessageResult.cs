/*
 * Fieldless reply; on Result 0 the handler calls messageBoardSystem.PreviousMessageResult.
 */
using UnityEngine;

public class JSONPG_CHtoC_PreviousMessageResult : JSONPG_ResultBase
{
	public JSONPG_CHtoC_PreviousMessageResult ()
	{
	}
}
