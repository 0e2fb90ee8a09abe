using UnityEngine;

/// <summary>
/// Fieldless reply; on Result 0 the handler clears the chat room input.
/// </summary>
public class JSONPG_CHtoC_SendMessageResult : JSONPG_ResultBase
{
	public JSONPG_CHtoC_SendMessageResult ()
	{
	}
}
