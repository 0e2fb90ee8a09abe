using UnityEngine;
using System;

public class GameSetting : MonoBehaviour {

	//Only for test
	//case : internal test need test different user
	public bool clearCharacter = false;
	
	void Awake() {
		// Asks the engine to render at 60 frames per second.
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start ()
	{
		// Test switch: wipes every stored pref, including all role and world data, then writes the
		// defaults again.
		if(clearCharacter) {
			PlayerPrefs.DeleteAll();
			ResetDefaultAccountPrefs();
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install, or a wipe just
		// above, resets the defaults and marks FirstOpen as 1 so this runs only once.
		if(LoadUserPrefInt("FirstOpen") == 0) {
			ResetDefaultAccountPrefs();
			SaveUserPrefInt("FirstOpen",1);
		}
	}
	
	/// <summary>
	/// Resetting GlobalSelectWorldGUID to 0 also moves every world and role key to the "[W0" prefix
	/// until another world is selected. Sound flags are written as 1, volumes as 1.0, and the patch
	/// level and flag as 0.
	/// </summary>
	void ResetDefaultAccountPrefs() {
		// ---- initial global value ----
		GlobalSetInt(ENUM_GlobalPrefsInt.GlobalSelectWorldGUID, 0);

		// system setting
		GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundBGM, 1);
		GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundSE, 1);

		AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, 0.0f); 
		AccountSetFloat(ENUM_GlobalPrefsFloat.SystemSoundBGMVolume, 1.0f);
		AccountSetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume, 1.0f);
		SaveUserPrefInt("FullPatchLevel", 0);
		SaveUserPrefInt("FullPatchFlag", 0);
	}

	public void DeleteRolePrefs() {
		// delete string data
		SWDApplication.instance.gsScript.WorldSetString(ENUM_WorldPrefsString.AccountID, string.Empty);
	}

	public bool CheckRolePrefsKey(ENUM_RolePrefsInt key) {
		// Builds the same role-scoped key that RoleSetInt writes, so a role value can be told
		// apart from a stored 0.
		return PlayerPrefs.HasKey(SWDApplication.instance.gsScript.GetRoleIDCombinationKey(key.ToString()));
	}
	
	// --------------------------------Global preference save/load method-------------------------------- //
	public void GlobalSetInt(ENUM_GlobalPrefsInt key, int value)
	{
		PlayerPrefs.SetInt(key.ToString(), value);
	}
	
	public int GlobalGetInt(ENUM_GlobalPrefsInt key)
	{
		return PlayerPrefs.GetInt(key.ToString());
	}
	
	// account datas (but not character's datas)
	public void AccountSetFloat(ENUM_GlobalPrefsFloat key, float value)
	{
		PlayerPrefs.SetFloat(key.ToString(), value);
	}
	public float AccountGetFloat(ENUM_GlobalPrefsFloat key)
	{
		return PlayerPrefs.GetFloat(key.ToString());
	}
	public void AccountSetString(ENUM_GlobalPrefsString key, string value)
	{
		// A missing key loads as an empty string, which also comes back empty after unescaping.
		string escapedValue = WWW.EscapeURL(value);
		PlayerPrefs.SetString(key.ToString(), escapedValue);
	}
	public string AccountGetString(ENUM_GlobalPrefsString key)
	{
		string unescapedValue = WWW.UnEscapeURL(PlayerPrefs.GetString(key.ToString()));
		return unescapedValue;
	}

    public string GetWorldCombinationKey(string keyString)
    {
        // Example: with world GUID 3, the key "AccountID" becomes "[W3]AccountID".
        return string.Concat("[W", GetWorldGUID(), "]", keyString);
    }

	public string GetRoleIDCombinationKey(string keyString)
	{
        // Example: with world GUID 3 and role ID 12, "RoleSessionID" becomes
        // "[W3_R12]RoleSessionID", so each role in each world keeps separate values.
        return string.Concat("[W", GetWorldGUID(), "_R", GetRID(), "]", keyString);
	}
	
	// --------------------------------Integer preference save/load method-------------------------------- //
	public void RoleSetInt(ENUM_RolePrefsInt key, int value)
	{
		PlayerPrefs.SetInt(GetRoleIDCombinationKey(key.ToString()), value);
	}
	
	public int RoleGetInt(ENUM_RolePrefsInt key)
	{
		return PlayerPrefs.GetInt(GetRoleIDCombinationKey(key.ToString()));
	}
	
	public void RoleSetIntArray(ENUM_RolePrefsInt key, int[] values)
	{
		PlayerPrefsX.SetIntArray(GetRoleIDCombinationKey(key.ToString()), values);
	}
	
	public int[] RoleGetIntArray(ENUM_RolePrefsInt key)
	{
		return PlayerPrefsX.GetIntArray(GetRoleIDCombinationKey(key.ToString()));
	}
	
	// --------------------------------Float numerical preferences save/load method-------------------------------- //
	public void RoleSetFloat(ENUM_RolePrefsFloat key, float value)
	{
		PlayerPrefs.SetFloat(GetRoleIDCombinationKey(key.ToString()), value);
	}
	
	public float RoleGetFloat(ENUM_RolePrefsFloat key)
	{
		return PlayerPrefs.GetFloat(GetRoleIDCombinationKey(key.ToString()));
	}
	
	// --------------------------------String save/load method-------------------------------- //
	public void RoleDeleteString(ENUM_RolePrefsString key)
	{
		PlayerPrefs.DeleteKey(GetRoleIDCombinationKey(key.ToString()));
	}

	public void RoleDeleteString(string key)
	{
		// The key is deleted exactly as given, with no world or role prefix added.
		PlayerPrefs.DeleteKey(key.ToString());
	}
	
	public void RoleSetString(ENUM_RolePrefsString key, string value)
	{
		string escapedValue = WWW.EscapeURL(value);
		PlayerPrefs.SetString(GetRoleIDCombinationKey(key.ToString()), escapedValue);
	}
	
	public string RoleGetString(ENUM_RolePrefsString key)
	{
		string unescapedValue = WWW.UnEscapeURL(PlayerPrefs.GetString(GetRoleIDCombinationKey(key.ToString())));
		return unescapedValue;
	}
	
	/// <summary>
	/// Unlike the enum-keyed role methods, the key is stored as given with no world or role prefix,
	/// so callers must pass the full key. Each element is escaped separately before PlayerPrefsX
	/// stores the array.
	/// </summary>
	public void RoleSetStringArray(string key, string[] stringArray)
	{
		string[] escapedArray = new string[stringArray.Length];
		for(int i=0; i<stringArray.Length; i++) {
			escapedArray[i] = WWW.EscapeURL(stringArray[i]); 
		}
		PlayerPrefsX.SetStringArray(key.ToString(), escapedArray);
	}
	
	public string[] RoleGetStringArray(string key)
	{
		string[] escapedArray = PlayerPrefsX.GetStringArray(key.ToString());
		// A null or empty array is returned unchanged; otherwise each element is unescaped into a
		// new array.
		if((escapedArray == null) || (escapedArray.Length == 0)) {
			return escapedArray;
		}
		
		string[] unescapedArray = new string[escapedArray.Length];
		for(int i=0; i<unescapedArray.Length; i++) {
			unescapedArray[i] = WWW.UnEscapeURL(escapedArray[i]); 
		}
		return unescapedArray;
	}

	public void WorldSetString(ENUM_WorldPrefsString key, string value)
	{
		string escapedValue = WWW.EscapeURL(value);
		PlayerPrefs.SetString(GetWorldCombinationKey(key.ToString()), escapedValue);
	}

	public string WorldGetString(ENUM_WorldPrefsString key)
	{
		string unescapedValue = WWW.UnEscapeURL(PlayerPrefs.GetString(GetWorldCombinationKey(key.ToString())));
		return unescapedValue;
	}


	// ========================================================================================
	// user preferences save/load method (not use encrypt)	
	// string
	public void SaveUserPrefString(string key, string value)
	{
		string escapedValue = WWW.EscapeURL(value);
		PlayerPrefs.SetString(key, escapedValue);
	}
	
	// float
	public void SaveUserPrefFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}
	
	// integer
	public void SaveUserPrefInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	// string
	public string LoadUserPrefString(string key)
	{
		string unescapedValue = WWW.UnEscapeURL(PlayerPrefs.GetString(key));
		return unescapedValue;
	}
	
	// float
	public float LoadUserPrefFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}
	
	// integer
	public int LoadUserPrefInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// The role ID is read from temporary runtime data and is not stored in prefs.
	/// </summary>
	public int GetRID() {return SWDApplication.instance.tempDataSystem.iRoleID;}
	/// <summary>
	/// The session ID is stored per role, under the key built by GetRoleIDCombinationKey.
	/// </summary>
	public int GetSID() { return RoleGetInt(ENUM_RolePrefsInt.RoleSessionID); }
	public void SetSID(int iSID) { RoleSetInt(ENUM_RolePrefsInt.RoleSessionID, iSID); }
	public int GetWorldGUID(){ return SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.GlobalSelectWorldGUID); }
    public void SetCloseUp(int closeUpID, int value)
    {
        // Builds one role-scoped key per close-up. Example: ID 5 gives "CloseUp_5", which is then
        // prefixed with the world and role.
        string saveKey = GetRoleIDCombinationKey(ENUM_RolePrefsInt.CloseUp_.ToString() + closeUpID.ToString());
		PlayerPrefs.SetInt(saveKey, value);
    }
    public int GetCloseUp(int closeUpID) 
    {
        string saveKey = GetRoleIDCombinationKey(ENUM_RolePrefsInt.CloseUp_.ToString() + closeUpID.ToString());
		// A close-up that was never saved reads as 0.
		if(!PlayerPrefs.HasKey(saveKey))
			return 0;
		return PlayerPrefs.GetInt(saveKey);
    }
}
