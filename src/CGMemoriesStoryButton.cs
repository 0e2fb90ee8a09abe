/*
 * Relays an NGUI click to a single registered callback, passing the memories type set in the
 * inspector.
 */
using UnityEngine;
using System;

public class CGMemoriesStoryButton : MonoBehaviour
{
	[SerializeField]
	private ENUM_MemoriesType m_MemoriesType;
    public ENUM_MemoriesType memoriesType
    {
        get { return m_MemoriesType; }
    }
    private Action<ENUM_MemoriesType> m_OnClick;
    /// <summary>
    /// Replaces any earlier callback instead of adding to it, so only the last one registered
    /// fires.
    /// </summary>
    public void AddListen(Action<ENUM_MemoriesType> callback)
    {
        this.m_OnClick = callback;
    }

    private void OnClick()
    {
        if (m_OnClick != null)
        {
            m_OnClick(m_MemoriesType);
        }
    }
}
