/*
 * Removes every active child of the ChatMsgGrid object while leaving inactive children in place,
 * then calls Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ChatScrollView : MonoBehaviour {

	public GameObject ChatMsgGrid;

	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void ClearData()
    {
        int _old_item_count = ChatMsgGrid.transform.childCount;
        // Active children are gathered first because reparenting them inside the index loop would
        // shift the remaining GetChild indices.
        List<Transform> _destoryList = new List<Transform>();

        for( int _i = 0; _i < _old_item_count; ++_i )
        {
            Transform _item_transform = ChatMsgGrid.transform.GetChild(_i);
            if (_item_transform.gameObject.activeSelf)
            {
                _destoryList.Add(_item_transform);
            }
        }

        foreach( Transform _item_transform in _destoryList )
        {
            // Moving the child out of the grid before the end-of-frame Destroy lowers the grid's
            // child count at once, so later code in the same frame sees only the kept children.
            _item_transform.parent = transform;
            _item_transform.gameObject.SetActive(false);
            Destroy(_item_transform.gameObject);
        }

        Refresh();
    }

    public void Refresh()
    {
    }
}
