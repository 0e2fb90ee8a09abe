/*
 * Builds the server selection list from world-list entries that match the application's local list
 * and have a positive ListIndex, sorted by descending ListIndex. Each shown entry clones a
 * template item and registers its Login_SelectServer under the world GUID, so the saved world
 * choice can later be matched and clicked. In non-CN login mode the background and top frame
 * stretch to fit the list. When the saved world is missing or not shown, a fallback world is
 * chosen and its gateway address and port are saved as user prefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Login_SetServerList : MonoBehaviour {

    public GameObject listItem;
    public Vector2 offset;
    public GameObject topFrame;
    public UISprite backgroundFrame;

    void Start()
    {
        SetupServerList();
    }

	void SetupServerList () {

        SortedDictionary<string, S_WorldList_Tmp> data = GameDataDB.WorldListDB.GetDataDictionary();

        List < S_WorldList_Tmp > sortData = new List<S_WorldList_Tmp>();

        foreach (KeyValuePair<string, S_WorldList_Tmp> it in data)
        {
            if (it.Value.LocalListGUID == SWDApplication.instance.localListGUID && it.Value.ListIndex > 0)
                sortData.Add(it.Value);            
        }

        int itemCount = sortData.Count;

        // Bubble sort, descending: each outer pass pushes the smallest remaining ListIndex to the
        // end, so 1,3,2 becomes 3,2,1.
        if(itemCount > 1)
        {
            for (int i = sortData.Count - 1; i > 0; i--)
            {                
                for (int j = 0; j < i; j++)
                {                    
                    if (sortData[j].ListIndex < sortData[j + 1].ListIndex)
                    { 
                        S_WorldList_Tmp temp = sortData[j];
                        sortData[j] = sortData[j + 1];
                        sortData[j + 1] = temp;
                    }                                       
                }
            }
        }
        
        Dictionary<int, Login_SelectServer> actionItemList = new Dictionary<int, Login_SelectServer>();

        for (int i = 0; i < sortData.Count; ++i)
        {
            // For Simplified Chinese the review status decides which entries show: during review
            // only the world with GUID 1200 is kept, and otherwise that world is skipped.
            if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
            {
                if (SWDApplication.instance.tempDataSystem.versionStatus == ENUM_VersionStatus.ENUM_VersionStatus_UnderReview)
                {
                    if (sortData[i].GetGUID() != 1200)
                        continue;
                }
                else
                {
                    if (sortData[i].GetGUID() == 1200)
                        continue;
                }
            }
            GameObject serverListItem = Instantiate(listItem) as GameObject;

            serverListItem.transform.parent = listItem.transform.parent;
            // Positions use the sorted index i, so a skipped entry leaves its slot unused. CN
            // login reverses the order, placing i = 0 at offset.y * (Count - 1) and the last entry
            // at the template position.
            if (SWDApplication.instance.UseCNLogin)
                serverListItem.transform.localPosition = new Vector3(listItem.transform.localPosition.x, listItem.transform.localPosition.y + offset.y * (sortData.Count - i - 1), listItem.transform.localPosition.z);
            else
                serverListItem.transform.localPosition = new Vector3(listItem.transform.localPosition.x, listItem.transform.localPosition.y + offset.y * i, listItem.transform.localPosition.z);
            serverListItem.transform.localScale = new Vector3(1, 1, 1);

            serverListItem.SetActive(true);

            Login_SelectServer actionItem = serverListItem.GetComponentInChildren<Login_SelectServer>();

            if (actionItem != null)
            {
                actionItem.SetServerID(sortData[i].GetGUID());
                // Dictionary.Add throws on a repeated key, so the world GUIDs in sortData must be
                // distinct.
                actionItemList.Add(sortData[i].GetGUID(), actionItem);
            }
        }

        if (sortData.Count > 0 && !SWDApplication.instance.UseCNLogin)
        {
            // The (int) cast drops any fraction of offset.y. The background grows by one offset
            // per entry beyond the first: with offset.y = 50 and four entries, its height rises by
            // 150.
            int height = (int)offset.y;

            backgroundFrame.height += height * (sortData.Count - 1);
            topFrame.transform.localPosition = new Vector3(topFrame.transform.localPosition.x,
               topFrame.transform.localPosition.y + ((itemCount - 1) * offset.y),
               topFrame.transform.localPosition.z);
        }

        int WorldGUID = SWDApplication.instance.gsScript.GetWorldGUID();

		// A missing or unlisted saved world falls back to the last shown sorted entry, which has the
		// lowest shown ListIndex, and its gateway address is saved; this throws if sortData is empty.
		if (WorldGUID == 0 || !actionItemList.ContainsKey(WorldGUID))
		{		
			int fallbackIndex = sortData.Count - 1;
			// Walks backward from the end until it finds an entry that actually got a button, and
			// stops at index 0 even if that entry was skipped.
			while (fallbackIndex > 0 && !actionItemList.ContainsKey(sortData[fallbackIndex].GetGUID()))
				fallbackIndex--;
			WorldGUID = sortData[fallbackIndex].GetGUID();
            SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.GlobalSelectWorldGUID, WorldGUID);

			S_WorldList_Tmp tempData = GameDataDB.WorldListDB.GetData(WorldGUID);
			SWDApplication.instance.gsScript.SaveUserPrefString("versionserverip", tempData.GatewayIP);
			SWDApplication.instance.gsScript.SaveUserPrefInt("versionserverport", tempData.Port);
		}

		// Reads the saved world again rather than using WorldGUID, so the highlighted button
		// follows whatever GetWorldGUID returns after the fallback save.
		if (actionItemList.ContainsKey(SWDApplication.instance.gsScript.GetWorldGUID()))
		{
			actionItemList[SWDApplication.instance.gsScript.GetWorldGUID()].ActiveOnClick();
		}
    }
}
