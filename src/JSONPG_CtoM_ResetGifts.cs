using UnityEngine;

/// <summary>
/// Fieldless request; the four integers passed to the base constructor are its whole content.
/// </summary>
public class JSONPG_CtoM_ResetGifts : JSONPG_RequestBase
{
	public JSONPG_CtoM_ResetGifts ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
