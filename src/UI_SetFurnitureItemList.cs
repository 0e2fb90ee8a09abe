/*
 * Builds a vertical list of buttons for the player's owned furniture of one group by cloning a
 * template item. SetupItem maps the configured FurniturePart to a furniture group. CreateItemList
 * then collects the owned item IDs whose item data carries the matching furniture type, rebuilds
 * the clones only when the count or the group has changed, and hands each clone its item ID
 * through Avatar_FurnitureInfo. The overload that takes a group number first sets the template's
 * main sprites from the passed objects and then builds that group.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SetFurnitureItemList : MonoBehaviour {

	public enum FurniturePart
	{
		Floor				=0,
		Wall				=1,
		Mural				=2,
		Carpet_one			=3,
		CornerDecoration	=4,
		
		Wardrobe			=5,
		Bed					=6,
		Dresser				=7,
		Sofa				=8,
		BedChair			=9,
		
		TVCabinet			=10,
		MedalsCloset		=11,

		HomeTheater			=12,
	};


	public FurniturePart				furniturePart			=FurniturePart.Floor;

	public GameObject					targetItem;
	
	public Vector2					Offset					=new Vector2(0f,0f);

	/// <summary>
	/// Holds the clones of targetItem; the template itself is never added to this list.
	/// </summary>
	private List<GameObject>	itemList				=new List<GameObject>();		//存放生成的item的list

	public UIScrollBar					scrollBar;						//捲軸

	public bool							furnitureUpdate;				//家具是否需要更新

	public float						BTspace;

	public float						yMove_unique;
	
	private int							itemCount		=			0;
	
	private bool						enableUpdate	=			false;

	public int GUID;
	string FurnitureSprite;
	ENUM_FurnitureGroup groupTmp;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		SetupItem();

	}
	void OnEnable()
	{
		if (scrollBar != null)
			scrollBar.value = 0f;
		if(!furnitureUpdate)
			enableUpdate=true;
	}
	void Update()
	{
		if(!enableUpdate)
		{
			SetupItem();
			enableUpdate=false;
		}
	}
	
	/// <summary>
	/// Setups the item.
	/// </summary>
	private void SetupItem()
	{

		// Each part maps to the group with the same ordinal, from Floor to ENUM_FurnitureGroup_0
		// through HomeTheater to ENUM_FurnitureGroup_12.
		switch(furniturePart)		// 生成家具
		{
			case FurniturePart.Floor:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_0);
				break;

			case FurniturePart.Wall:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_1);
				break;

			case FurniturePart.Mural:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_2);
				break;

			case FurniturePart.Carpet_one:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_3);
				break;

			case FurniturePart.CornerDecoration:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_4);
				break;

			case FurniturePart.Wardrobe:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_5);
				break;

			case FurniturePart.Bed:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_6);
				break;

			case FurniturePart.Dresser:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_7);
				break;

			case FurniturePart.Sofa:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_8);
				break;

			case FurniturePart.BedChair:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_9);
				break;

			case FurniturePart.TVCabinet:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_10);
				break;

			case FurniturePart.MedalsCloset:
					CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_11);
				break;
			case FurniturePart.HomeTheater:
				CreateItemList(ENUM_FurnitureGroup.ENUM_FurnitureGroup_12);
				break;
		}

	}

	/// <summary>
	/// Creates the item list.
	/// </summary>
	/// <param name="groupType">Group type.</param>
	private void CreateItemList(ENUM_FurnitureGroup groupType)
	{


		List<int> tmp = new List<int>();
		foreach (int index in SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.Keys)
		{
			S_Item_Tmp item = GameDataDB.ItemDB.GetData(index);
			if (item == null)
				continue;
			// An item is kept only when its furniture type equals the group's integer value plus
			// one.
			if (item.FurnitureTypeGUID != ((int)groupType+1))
				continue;
			GUID = index;
			tmp.Add(index);
		}

		// Only a change in count or group triggers a rebuild, so if the owned set swaps items
		// without changing its size, the old buttons stay.
		if(tmp.Count != itemCount || groupTmp!=groupType)							// 取得的家具是否有異動
		{
			foreach(GameObject obj in itemList)
			{
				DestroyObject(obj);
			}
			
			itemList.Clear();
			itemCount=tmp.Count;
			groupTmp = groupType;
			yMove_unique=0;
		} else { return; }
		for(int i=1;i<=tmp.Count;i++)						// 生成Button
		{
			int l=i/2;
			int c=i%2;

			GameObject itemClone = Instantiate(targetItem) as GameObject;

			itemClone.transform.parent = targetItem.transform.parent;
			
			//第一個道具不用移動
				if(i>1)
					yMove_unique+=BTspace;
				// Each clone after the first sits BTspace lower than the one before, so with
				// BTspace 80 the third clone is 160 below the template.
				itemClone.transform.localPosition=new Vector3(targetItem.transform.localPosition.x, targetItem.transform.localPosition.y-yMove_unique,targetItem.transform.localPosition.z);
			itemClone.transform.localScale=new Vector3(1f,1f,1f);
			
			Avatar_FurnitureInfo _fi = itemClone.GetComponent<Avatar_FurnitureInfo>();		// 取得家具ID
			
			if(_fi!=null)
			{
				_fi.SetClothesItemGUID(tmp[i-1]);
			}
			
			itemClone.SetActive(true);
			// The template is hidden once clones exist, so only the clones are shown.
			targetItem.SetActive(false);
			itemList.Add(itemClone);
		}
	}
	
	public void SetupItem(int furnitureGroup, GameObject[] furnitures)
	{
		Avatar_FurnitureInfo _fi = targetItem.GetComponent<Avatar_FurnitureInfo>();
		
		if(_fi!=null)
		{
			// Clearing the second sprite first means that a single passed object leaves only
			// mainFurniture set; a third or later object is ignored.
			if(furnitures.Length >= 1)
			{
				_fi.mainFurniture_2 = null;
			}
			
			for(int i=0;i<furnitures.Length;i++)
			{
				if(i==0)
				{
					_fi.mainFurniture = furnitures[i].GetComponent<UISprite>();
				}

				else  if(i==1)
					_fi.mainFurniture_2 = furnitures[i].GetComponent<UISprite>();
			}
		}
		// yMove_unique is reset before building. If the group and item count match the last build,
		// however, CreateItemList returns before creating any clones, so the template changes only
		// appear after a later rebuild.
		yMove_unique=0;
		CreateItemList((ENUM_FurnitureGroup)(furnitureGroup-1));
		
	}
}
