/*
 * One server entry in the login server list. SetServerID shows the world's name. Clicking copies
 * that name to the selected-server label, saves the world GUID globally and its gateway address
 * and port to user prefs, then hides disableAfterClick.
 */
using UnityEngine;

public class Login_SelectServer : MonoBehaviour {
	
	public UILabel selectServerName;
	public UILabel serverName;
	public GameObject disableAfterClick;

	public int serverID;

    private S_WorldList_Tmp worldList;

	// Use this for initialization
	void Start () {
	}
	
	void OnClick()
	{		
		//Set Server Label
		selectServerName.text = serverName.text;
		SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.GlobalSelectWorldGUID, serverID);
		// serverID must exist in WorldListDB, both here and in SetServerID, because the record is
		// used without a null check.
		worldList = GameDataDB.WorldListDB.GetData(serverID);

        SWDApplication.instance.gsScript.SaveUserPrefString("versionserverip", worldList.GatewayIP);
        SWDApplication.instance.gsScript.SaveUserPrefInt("versionserverport", worldList.Port);
		disableAfterClick.SetActive(false);
	}

    public void SetServerID(int id)
    {
        serverID = id;
        worldList = GameDataDB.WorldListDB.GetData(serverID);
        serverName.text =  worldList.Name;
    }

    public void ActiveOnClick()
    {
        OnClick();
    }
}
