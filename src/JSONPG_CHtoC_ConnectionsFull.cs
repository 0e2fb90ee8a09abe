/*
 * Fieldless notice; its handler shows a message and then disconnects the chat server.
 */
using UnityEngine;

public class JSONPG_CHtoC_ConnectionsFull : JSONPG_ResultBase
{
	public JSONPG_CHtoC_ConnectionsFull ()
	{
	}
}
