/*
 * Saves a list of integer IDs as JSON under a role preference key. GetData loads the list, or
 * creates and saves an empty one when nothing is stored. SetList replaces the list and saves it
 * under the key from the last GetData, so GetData must be called first.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GUIDListData
{
	public List<int> GUIDs;
	private ENUM_RolePrefsString m_Prefs; 
	public GUIDListData ()
	{
	}

	public void GetData(ENUM_RolePrefsString _prefs)
	{
		m_Prefs = _prefs;
		string json = SWDApplication.instance.gsScript.RoleGetString(_prefs);
		if(string.IsNullOrEmpty(json))
		{
			CreateNewDate();
			SaveDate(_prefs);			
			return;
		}
		GUIDListData data = JsonMapper.ToObject<GUIDListData>(json);
		GUIDs = data.GUIDs;
	}

	private void CreateNewDate( )
	{
		GUIDs = new List<int>();
	}

	public void SetList(List<int> GUIDs)
	{
		this.GUIDs= GUIDs;
		SaveDate(m_Prefs);
	}
	private void SaveDate(ENUM_RolePrefsString _prefs)
	{
		string json = JsonMapper.ToJson(this);
		SWDApplication.instance.gsScript.RoleSetString(_prefs,json);
	}
}
