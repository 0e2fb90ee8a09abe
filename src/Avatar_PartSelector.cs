/*
 * Dresses an avatar model by swapping the main texture on the materials of its named child parts,
 * and moves the avatar up or down to suit the current shoe style. GetAvatarPart fills the
 * avatarPart cache at Start, and the texture, removal and hair-color methods all search that cache
 * by GameObject name, so they depend on it being filled first. Texture names are built from a
 * clothing record's IconPath plus the part name, and fall back to a "0_" or "1_" default when the
 * resource lookup returns null. Player wear data from roleSystem decides the foot textures and
 * shoe style, and ChangeAvatarShoeHeight stores an offset in account prefs and sets a global init
 * flag. The class also clones the avatar for a friend view or thumbnails and toggles a separate
 * work model.
 */
using UnityEngine;

public class Avatar_PartSelector : MonoBehaviour {
	public GameObject content;
	public GameObject avatarGirl;
	/// <summary>
	/// Scratch fields shared by all the texture methods and overwritten at each matched part.
	/// Renderer.material gives each renderer its own material instance, so setting a texture on it
	/// changes only that part.
	/// </summary>
	Material bodyMaterial;
	Texture2D texture;
	string partFilePath = string.Empty;
	
	/// <summary>
	/// Cache of Transforms under avatarGirl, searched by name in every texture and color method; it
	/// stays null until GetAvatarPart runs.
	/// </summary>
	Transform[]	avatarPart;
	
	public GameObject contentForFriend;
	
	public GameObject modelForWork;
	public Camera avaterMainCamera;
	
	private GameObject friendAvatar;
	
	void Start () {
		GetAvatarPart();
	}
	
	#region Avatar - assign avatar position/rotation/scale
	/// <summary>
	/// The no-argument GetComponentsInChildren returns only active objects and includes avatarGirl
	/// itself. Children added or activated later are missed until this is called again.
	/// </summary>
	public void GetAvatarPart()
	{
		avatarPart = avatarGirl.GetComponentsInChildren<Transform>();
	}
	
	/// <summary>
	/// Silently does nothing if avatarGirl is null; the getters below have no such check.
	/// </summary>
	public void SetAvatarPosition(Vector3 position)
	{
		if( avatarGirl!=null )
		{
			avatarGirl.transform.localPosition=new Vector3(position.x,position.y,position.z);
		}
	}
	
	/// <summary>
	/// part 0 sets local x, part 1 sets local y, and any other value changes nothing; z is always
	/// kept.
	/// </summary>
	public void SetAvatarPosition(int part, float position)
	{
		if( part == 0 )
		{
			avatarGirl.transform.localPosition=new Vector3(position, avatarGirl.transform.localPosition.y, avatarGirl.transform.localPosition.z);
		}
		else if( part == 1 )
		{
			avatarGirl.transform.localPosition=new Vector3(avatarGirl.transform.localPosition.x, position, avatarGirl.transform.localPosition.z);
		}
	}
	
	public Vector3 GetAvatarPostion()
	{
			return avatarGirl.transform.localPosition;
	}
	
	public void SetAvatarRotation(Quaternion rotation)
	{
		if( avatarGirl!=null )
		{
			avatarGirl.transform.localRotation=rotation;
		}
	}
	
	public Quaternion GetAvatarRotation()
	{
			return avatarGirl.transform.localRotation;
	}
	
	public void SetAvatarScale(Vector3 scale)
	{
		if( avatarGirl!=null )
		{
			avatarGirl.transform.localScale=new Vector3(scale.x, scale.y,scale.z);
		}
	}
	
	public Vector3 GetAvatarSize()
	{
			return avatarGirl.transform.localScale;
	}

	#endregion
	
	
	#region Set/Remove Avatar Parts - setting part texture
	/// <summary>
	/// Applies one clothing item's textures. Unknown GUIDs return at once, and position 19 items
	/// are skipped unless wearPartical is true. For shoes (position 14), the third character of
	/// IconPath sets the style: "1" means flat, so an IconPath of "ab1" gives highHeel false and
	/// anything else keeps it true. Substring(2,1) throws if IconPath is shorter than three
	/// characters.
	/// </summary>
	public void SetPartTexture(int clothesGUID, bool wearPartical=false)
	{
		S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData( clothesGUID );
		if( clothesTmp==null )
			return;
			
			
		if( wearPartical==false && clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_19 )
			return;
			
				
		bool highHeel = true;
		
		if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_14 )
		{
			string pTex = string.Empty;
			
			string iconNum = clothesTmp.IconPath.Substring(2,1);
			highHeel = !iconNum.Equals("1");
			
			if( highHeel==false )
			{
				// Flat-shoe pass over both feet. The default is "1_" plus the foot name; if wear
				// slot 8 or 9 holds an item, that item's IconPath + foot name + "_P" is tried
				// first.
				for(int i = 0; i < avatarPart.Length; i ++)
				{
					if( avatarPart[i]==null )
						continue;
							
					if( avatarPart[i].gameObject.name.Equals("girl-L Foot") )
					{
						bodyMaterial = avatarPart[i].gameObject.renderer.material;
						
						pTex = partFilePath + "1_girl-L Foot";
						
						if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]!=0 ||
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]!=0 )
						{
							// Slot 8 is looked up first, and slot 9 only when slot 8 yields no
							// record.
							S_Clothes_Tmp tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]);
							if( tmpC==null )
							{
								tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]);
							}
							
							pTex = partFilePath+tmpC.IconPath+avatarPart[i].gameObject.name+"_P";
						}
						
						// When the specific foot texture is missing, the "1_" default for that
						// foot is loaded instead.
						texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						if( texture == null )
						{
							pTex = partFilePath + "1_girl-L Foot";
							texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						}
						
						// A part is only retextured when both the material and the texture exist;
						// otherwise it keeps its current texture.
						if( bodyMaterial!=null && texture!=null )
						{
							bodyMaterial.SetTexture("_MainTex", texture);
						}
						else
						{
						}
					}
					else if( avatarPart[i].gameObject.name.Equals("girl-R Foot") )
					{
						bodyMaterial = avatarPart[i].gameObject.renderer.material;
						
						pTex = partFilePath + "1_girl-R Foot";
						
						if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]!=0 ||
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]!=0 )
						{
							S_Clothes_Tmp tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]);
							if( tmpC==null )
							{
								tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]);
							}
							
							pTex = partFilePath+tmpC.IconPath+avatarPart[i].gameObject.name+"_P";
						}						
						
						texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						if( texture == null )
						{
							pTex = partFilePath + "1_girl-R Foot";
							texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						}
						if( bodyMaterial!=null && texture!=null )
						{
							bodyMaterial.SetTexture("_MainTex", texture);
						}
						else
						{
						}
					}
				}
				
				ChangeAvatarShoeHeight(highHeel, clothesTmp);
			}
			else
			{
				// High-heel pass, the same as the flat one except that it uses "0_" defaults and
				// builds the slot 8/9 name without "_P".
				for(int i = 0; i < avatarPart.Length; i ++)
				{
					if( avatarPart[i]==null )
						continue;
							
					if( avatarPart[i].gameObject.name.Equals("girl-L Foot") )
					{
						bodyMaterial = avatarPart[i].gameObject.renderer.material;
						
						pTex = partFilePath + "0_girl-L Foot";
						
						if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]!=0 ||
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]!=0 )
						{
							S_Clothes_Tmp tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]);
							if( tmpC==null )
							{
								tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]);
							}
							
							pTex = partFilePath+tmpC.IconPath+avatarPart[i].gameObject.name;
						}
						
						texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						if( texture == null )
						{
							pTex = partFilePath + "0_girl-L Foot";
							texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						}
						if( bodyMaterial!=null && texture!=null )
						{
							bodyMaterial.SetTexture("_MainTex", texture);
						}
						else
						{
						}
					}
					else if( avatarPart[i].gameObject.name.Equals("girl-R Foot") )
					{
						bodyMaterial = avatarPart[i].gameObject.renderer.material;
						
						pTex = partFilePath + "0_girl-R Foot";
						
						if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]!=0 ||
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]!=0 )
						{
							S_Clothes_Tmp tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]);
							if( tmpC==null )
							{
								tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]);
							}
							
							pTex = partFilePath+tmpC.IconPath+avatarPart[i].gameObject.name;
						}
						
						texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						if( texture == null )
						{
							pTex = partFilePath + "0_girl-R Foot";
							texture = ResourceManager.Instance.GetAvatarTexture(pTex);
						}
						if( bodyMaterial!=null && texture!=null )
						{
							bodyMaterial.SetTexture("_MainTex", texture);
						}
						else
						{
						}
					}
				}
				
				ChangeAvatarShoeHeight(highHeel, clothesTmp);
			}
		}

		
		// General pass for the item's clothes type. A missing type returns here, after any
		// shoe-specific foot textures and height change above have already been applied.
		S_GirlClothesType_Tmp clothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData( clothesTmp.GetGirlClothesTypeGUID() );
		if( clothesTypeTmp==null )
			return;

		
		// highHeel is taken from the worn shoes in slot 14 and then overridden by the incoming
		// item if it is itself a shoe, so a shoe being put on decides the style over the recorded
		// one.
		S_Clothes_Tmp shoesTmp = GameDataDB.ClothesDB.GetData( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_14] );
		if( shoesTmp!=null )
		{
			string iconNum = shoesTmp.IconPath.Substring(2,1);
			highHeel = !iconNum.Equals("1");
		}
		
		
		if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_14 )
		{
			string iconNum = clothesTmp.IconPath.Substring(2,1);
			highHeel = !iconNum.Equals("1");
		}
		
		// Nested match: every cached Transform whose name equals a listed part is retextured, so
		// duplicate names are all updated.
		string[] partName = clothesTypeTmp.GetChangeParts();
		
		for(int i = 0; i < partName.Length; i ++)
		{
			for(int j = 0; j < avatarPart.Length; j ++)
			{
				if( avatarPart[j]==null )
					continue;
									
				if( avatarPart[j].gameObject.name.Equals(partName[i]) )
				{
					bodyMaterial = avatarPart[j].gameObject.renderer.material;
					
					// Example: IconPath "X" and part "girl-L Foot" with flat shoes give
					// partFilePath + "Xgirl-L Foot_P".
					string tex = partFilePath + clothesTmp.IconPath+partName[i];
					if( avatarPart[j].gameObject.name.Equals("girl-L Foot") ||
						avatarPart[j].gameObject.name.Equals("girl-R Foot") ) 
					{
						if( highHeel==false )
						{
							tex = tex+"_P";
						}
					}	
					texture = ResourceManager.Instance.GetAvatarTexture(tex);
					
					if( texture == null )
					{
						// The fallback always uses "0_" plus the part name, even for feet with
						// flat shoes.
						texture = ResourceManager.Instance.GetAvatarTexture(partFilePath + "0_" + partName[i]);
					}
					
					bodyMaterial = avatarPart[j].gameObject.renderer.material;
					
					if( bodyMaterial!=null && texture!=null )
					{
						bodyMaterial.SetTexture("_MainTex", texture);
					}
					else
					{
					}
				}
			}		
		}
		
		// Called for every item; ChangeAvatarShoeHeight itself ignores wear positions other than
		// 8, 9 and 14.
		ChangeAvatarShoeHeight(highHeel, clothesTmp);	
		
		// Particle items: finds the first Transform named "Partical" (inactive ones included),
		// destroys its descendants except those named "Partical" (the emitter itself included in
		// that list), then attaches a fresh effect instance. Destroy takes effect at the end of
		// the frame.
		if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_19 )
		{
			GameObject avatar = avatarGirl;
			Transform[] bodyParts = avatar.GetComponentsInChildren<Transform>(true);
			GameObject emitter = null;
			for( int i=0; i<bodyParts.Length; ++i )
			{
				if( bodyParts[i].name!="Partical" )
				{
					continue;
				}
	
				emitter = bodyParts[i].gameObject;
				break;	
			}
			
			if( emitter!=null )
			{
				bodyParts = emitter.GetComponentsInChildren<Transform>(true);
				
				for( int i=0; i<bodyParts.Length; ++i )
				{
					if( bodyParts[i].name=="Partical" )
					{
						continue;
					}
		
					GameObject.Destroy(bodyParts[i].gameObject);
				}
			
				
				GameObject avatarPartical = ResourceManager.Instance.GetEffect(clothesTmp.IconPath);
				// The effect is spawned at the emitter's world position and then parented;
				// assigning transform.parent keeps the world position, and the scale is reset to
				// one afterwards.
				GameObject sourcePartical = GameObject.Instantiate(avatarPartical, emitter.transform.position, Quaternion.identity) as GameObject;
				sourcePartical.transform.parent = emitter.transform;
				sourcePartical.transform.localScale = Vector3.one;		
			}
		}
	}
	
	/// <summary>
	/// Only records the GUID in the player's wear data and changes no texture. SetPartTexture and
	/// RemovePartTexture read slots 8, 9 and 14 from this data.
	/// </summary>
	public void SetTmpPart(ENUM_WearPosition wearPosition, int clothesGUID)
	{
		SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)wearPosition] = clothesGUID;
	}
	
	/// <summary>
	/// Does nothing during an active dialogue or for wear positions other than 8, 9 and 14. It
	/// stores a Y offset of -0.07 for flat shoes and 0 for high heels. On the first run
	/// (SystemWearInitialDone is 0) or during a default-wear reset, it puts the avatar at y -1.66
	/// and sets the flag. Otherwise it uses -1.06 for flat shoes and -0.99 for heels, which differ
	/// by the same 0.07.
	/// </summary>
	public void ChangeAvatarShoeHeight(bool highHeel, S_Clothes_Tmp clothesTmp)
	{
		if( SWDApplication.instance.dialogueSystem.isActiveDialogue )
			return;
			
		
		if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_8 ||
			clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_9 ||
			clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_14 )
		{
			if( highHeel==false )
			{
				if( SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone)==0 || SWDApplication.instance.avatarSystem.isResetDefaultWear )
				{
					SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, -0.07f);
					avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.66f, avatarGirl.transform.localPosition.z);
					SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone, 1);
				}
				else
				{
					SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, -0.07f);
					avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.06f, avatarGirl.transform.localPosition.z);
				}
			}
			else
			{
				if( SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone)==0 || SWDApplication.instance.avatarSystem.isResetDefaultWear )
				{
					SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, 0f);
					avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.66f, avatarGirl.transform.localPosition.z);
					SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone, 1);
				}
				else
				{
					SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, 0f);
					avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -0.99f, avatarGirl.transform.localPosition.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Restores default textures on the parts an item covers. The shoe style is read from slot 14,
	/// but removing a shoe forces highHeel true, so the feet go back to "0_" textures.
	/// </summary>
	public void RemovePartTexture(int clothesGUID)
	{
		S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData( clothesGUID );
		if( clothesTmp==null )
			return;
		
		S_GirlClothesType_Tmp clothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData( clothesTmp.GetGirlClothesTypeGUID() );
		if( clothesTypeTmp==null )
			return;
		
		bool highHeel = true;
		
		S_Clothes_Tmp shoesTmp = GameDataDB.ClothesDB.GetData( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_14] );
		if( shoesTmp!=null )
		{
			string iconNum = shoesTmp.IconPath.Substring(2,1);
			highHeel = !iconNum.Equals("1");
		}
		
		
		if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_14 )
		{
			highHeel = true;
		}
		
		string[] partName = clothesTypeTmp.GetChangeParts();
		
		for(int i = 0; i < partName.Length; i ++)
		{
			for(int j = 0; j < avatarPart.Length; j ++)
			{
				if( avatarPart[j]==null )
					continue;

				// When a shoe is removed, both feet are retextured even if they are not in the
				// item's part list. Because this sits inside the partName loop, the feet are set
				// again for each listed part, with the same result each time.
				bool re_foot = false;
				
				if( clothesTmp.WearPosition==ENUM_WearPosition.ENUM_WearPosition_14)
				{
					if( avatarPart[j].gameObject.name.Equals("girl-L Foot") ||
						avatarPart[j].gameObject.name.Equals("girl-R Foot") ) 
					{
						re_foot = true;
					}
				}
				
				if( avatarPart[j].gameObject.name.Equals(partName[i]) || re_foot==true )
				{
					bodyMaterial = avatarPart[j].gameObject.renderer.material;
					
					// The prefix is "0_" by default and "1_" for feet while flat shoes are worn.
					string tex = "0_";
					
					if( avatarPart[j].gameObject.name.Equals("girl-L Foot") ||
						avatarPart[j].gameObject.name.Equals("girl-R Foot") ) 
					{
						if( highHeel==false )
						{
							tex = "1_";
						}
					}
					
					// If wear slot 8 or 9 holds a known item, that item's IconPath replaces the
					// prefix; unlike SetPartTexture, there is no "_P" suffix and no fallback when
					// this lookup fails.
					if( re_foot )
					{
						if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]!=0 ||
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]!=0 )
						{
							S_Clothes_Tmp tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_8]);
							if( tmpC==null )
							{
								tmpC = GameDataDB.ClothesDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_9]);
							}
							
							if( tmpC!=null )
								tex = tmpC.IconPath;
							
							texture = ResourceManager.Instance.GetAvatarTexture(partFilePath + tex + avatarPart[j].gameObject.name);
						}
						else
						{
							texture = ResourceManager.Instance.GetAvatarTexture(partFilePath + tex + avatarPart[j].gameObject.name);
						}
					}
					else
					{
						texture = ResourceManager.Instance.GetAvatarTexture(partFilePath + tex + partName[i]);
					}
					
					if( bodyMaterial!=null && texture!=null )
					{
						bodyMaterial.SetTexture("_MainTex", texture);
					}
					else
					{
					}
				}
			}
		}

		ChangeAvatarShoeHeight(highHeel, clothesTmp);
	}
	
	/// <summary>
	/// Resets every part of a girl-clothes-type GUID to its "0_" texture, with no shoe handling and
	/// no height change.
	/// </summary>
	public void RemovePartTextureWithClothesType(int clothesType)
	{	
		
		S_GirlClothesType_Tmp clothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesType);
		if( clothesTypeTmp==null )
			return;
		
		string[] partName = clothesTypeTmp.GetChangeParts();
		
		for(int i = 0; i < partName.Length; i ++)
		{
			for(int j = 0; j < avatarPart.Length; j ++)
			{
				if( avatarPart[j]==null )
					continue;
									
				if( avatarPart[j].gameObject.name.Equals(partName[i]) )
				{
					bodyMaterial = avatarPart[j].gameObject.renderer.material;
					
					texture = ResourceManager.Instance.GetAvatarTexture(partFilePath + "0_" + partName[i]);
					
					if( bodyMaterial!=null && texture!=null )
					{
						bodyMaterial.SetTexture("_MainTex", texture);
					}
					else
					{
					}
				}
			}		
		}
		
		// The type GUID is compared with wear position 19 as an int. When they match, the
		// emitter's children are removed but no new effect is added.
		if( clothesType == (int)ENUM_WearPosition.ENUM_WearPosition_19 )		
		{
			GameObject avatar = avatarGirl;
			Transform[] bodyParts = avatar.GetComponentsInChildren<Transform>(true);
			GameObject emitter = null;
			for( int i=0; i<bodyParts.Length; ++i )
			{
				if( bodyParts[i].name!="Partical" )
				{
					continue;
				}
	
				emitter = bodyParts[i].gameObject;
				break;	
			}
			
			if( emitter!=null )
			{
				bodyParts = emitter.GetComponentsInChildren<Transform>(true);
				
				for( int i=0; i<bodyParts.Length; ++i )
				{
					if( bodyParts[i].name=="Partical" )
					{
						continue;
					}
		
					GameObject.Destroy(bodyParts[i].gameObject);
				}
			}			
		}
	}
	
	/// <summary>
	/// Data is cast to Material, which throws InvalidCastException for any other type; a null
	/// texture leaves the material unchanged.
	/// </summary>
	private void setTexture(Texture2D texture,System.Object Data)
	{
		if( texture != null )
		{
			((Material)Data).SetTexture("_MainTex", texture);
		}
	}
	#endregion
	
	
	#region Set Hair Color
	/// <summary>
	/// Tints both hair parts. Each channel of 0–255 is divided by 255, so Red 255 becomes 1.0 and
	/// 128 becomes about 0.50, and alpha is 1. An unknown colorID leaves the hair unchanged.
	/// </summary>
	public void SetHairColor(int colorID)
	{
		S_Color_Tmp colorTmp = GameDataDB.ColorDB.GetData( colorID );
		for(int i = 0; i < avatarPart.Length; i ++)
		{
			if( avatarPart[i]==null )
				continue;
									
			if( avatarPart[i].gameObject.name.Equals("back-girl-Hair") || 
				avatarPart[i].gameObject.name.Equals("front-girl-Hair") )
			{
				if( colorTmp != null )
				{
					avatarPart[i].gameObject.renderer.material.color = new Color(colorTmp.Red/255f, colorTmp.Green/255f, colorTmp.Blue/255f);
				}

			}
		}	
	}
	
	/// <summary>
	/// Returns the cached array itself, so changes a caller makes to it affect later name lookups.
	/// </summary>
	public Transform[] GetBodyParts()
	{
		return avatarPart;
	}
	#endregion
	
	#region avatar for friend
	/// <summary>
	/// Creates the friend clone once and reuses it. It copies avatarGirl's current state, including
	/// the applied textures. If the clone has been destroyed, Unity's null check treats it as null
	/// and a new one is made. A negative x scale mirrors it horizontally.
	/// </summary>
	public GameObject CreateFriendAvatar()
	{
		if( friendAvatar!=null )
		{
			return friendAvatar;	
		}
		
		friendAvatar = GameObject.Instantiate( avatarGirl ) as GameObject;
		friendAvatar.name = "FriendAvatar";
		friendAvatar.transform.parent = contentForFriend.transform;;
		friendAvatar.transform.localScale = new Vector3(-1.1f, 1.1f, 1f);
		friendAvatar.transform.localPosition = new Vector3(-0.6f, -0.99f, 1f);
		
		return friendAvatar;
	}
	#endregion
	
	#region clone avatar for thumbnail
	/// <summary>
	/// Each call creates a new, unparented copy that the caller must destroy.
	/// </summary>
	public GameObject CloneAvatar()
	{
		return GameObject.Instantiate( avatarGirl ) as GameObject;	
	}
	#endregion
	
	#region clear data
	/// <summary>
	/// Passes 0 through 19 as clothes-type GUIDs; values with no type record are skipped inside the
	/// call.
	/// </summary>
	public void RemoveAllWear()
	{
		for(int i=0; i<20; ++i)
		{
			RemovePartTextureWithClothesType(i);
		}
	}
	
	/// <summary>
	/// Clears textures for every non-zero entry in both the wear list and the outfit list.
	/// </summary>
	public void RemoveAllRecordWear()
	{
		for(int i=0; i<SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; ++i)
		{
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i]!=0 )
			{
				RemovePartTexture( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] );
			}
		}
		
		for(int i=0; i<SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData.Count; ++i)
		{
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i]!=0 )
			{
				RemovePartTexture( SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i] );
			}
		}
	}
	
	/// <summary>
	/// emClothesImage 0 selects the wear list, and any other value selects the outfit list; part
	/// must be a valid index in the chosen list.
	/// </summary>
	public void RemovePartRecordWear(int part)
	{
		
		if( (int)SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage==0 )
		{
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[part]!=0 )
			{
				RemovePartTexture( SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[part] );
			}
		}
		else
		{
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[part]!=0 )
			{
				RemovePartTexture( SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[part] );
			}
		}
	}
	#endregion
	
	
	#region show work model
	public void SwitchWorkModel(bool enable)
	{
		modelForWork.SetActive(enable);
	}
	
	
	public bool isWorkAvatarEnable()
	{
		return modelForWork.activeSelf;
	}
	#endregion
}
