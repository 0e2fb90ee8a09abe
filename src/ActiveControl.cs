/*
 * Keeps a static list of every instance whose Awake has run, so ItemSwitch can show or hide, in
 * one call, all game objects tagged with a given EContItem; OnDestroy removes an instance from the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveControl : MonoBehaviour 
{
	public enum EContItem
	{
		PlayerStatus
	}
	
	[SerializeField]
	private EContItem   m_Item;
	
	private static List<ActiveControl>  allItems;
	
	public EContItem item { get { return m_Item; } }
	
	void Awake()
	{
		if( allItems == null )
			allItems = new List<ActiveControl>();
		
		allItems.Add( this );		
	}
	
	void OnDestroy()
	{
		if( allItems == null )
			return;
		
		allItems.Remove( this );
	}

	public static void ItemSwitch( EContItem item, bool sw ){
		if(allItems == null)
			return;

		for( int i = 0; i < allItems.Count; ++i )
		{
			if( allItems[ i ] == null )
			{
				continue;
			}
			
			if( allItems[ i ].item == item )
			{
				allItems[ i ].gameObject.SetActive( sw );
			}
		}
	}
}
