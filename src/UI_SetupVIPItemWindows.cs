/*
 * Shows a popup that lists reward items (icon, name and count) or a plain text message; when the
 * player confirms, it fades out, runs the caller's finished callback and destroys itself.
 * ShowVIPItemMessage takes the pending item ids and counts from the static fields, falling back to
 * the role prefs, opens the window and then clears both stores so the same rewards are not shown
 * twice. SetVIPItemValue writes the pending lists to both stores. When there is nothing to show or
 * the prefab is missing, the callback runs at once so the caller's message chain still moves on.
 */
using UnityEngine;

public class UI_SetupVIPItemWindows : MonoBehaviour {

	[SerializeField]
	private UILabel uiLabText;

	[SerializeField]
	private GameObject confirmGO;

    [SerializeField]
    private Activity_RewardListBox m_BoxPrefab;

    /// <summary>
    /// Pending reward lists shared with SetVIPItemValue. They are also written to role prefs, which
    /// ShowVIPItemMessage reads back when these are null or empty.
    /// </summary>
    private static int[] itemGUIDs;
    private static int[] itemCounts;

    /// <summary>
    /// Set by either setup method and invoked with a null argument from OnUIFadeOut, only when
    /// non-null.
    /// </summary>
    private AutoMessageSystem.OnMessageFinishedHandler onFinished;

    public void SetupVIPItemMessage(int[] itemGUIDs, int[] itemCounts, AutoMessageSystem.OnMessageFinishedHandler onFinished)
    {
        this.onFinished = onFinished;

        // Only pairs present in both arrays are shown. For example, 4 ids and 3 counts give 3
        // boxes, and the fourth id is ignored.
        int count = Mathf.Min(itemGUIDs.Length, itemCounts.Length);

        // One to three boxes are centred around x = 160 by the layout overload. Four or more are
        // laid out left to right from the template position.
        if (count <= 3)
        {
            for (int i = 0; i < count; i++)
            {
                CreateRewardBox(count, i, itemGUIDs[i], itemCounts[i]);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                CreateRewardBox(i, itemGUIDs[i], itemCounts[i]);
            }
        }
    }

    private void CreateRewardBox(int totalCount, int index, int itemGUID, int count)
    {
        // Centre slot at x = 160, keeping the template's y and z.
        var firstPos = new Vector3(160f, m_BoxPrefab.transform.localPosition.y, m_BoxPrefab.transform.localPosition.z);

        var newObj = Instantiate(m_BoxPrefab.gameObject) as GameObject;

        // Clones share the template's parent container, and the scale is reset to one after
        // reparenting.
        newObj.transform.parent = m_BoxPrefab.transform.parent;
        newObj.transform.localScale = Vector3.one;

        switch (totalCount)
        {
            case 1:
                newObj.transform.localPosition = firstPos;
                break;
            case 2:
                // Two boxes: 160 - 90 = 70 for index 0 and 70 + 180 = 250 for index 1, symmetric
                // around 160.
                newObj.transform.localPosition = firstPos - new Vector3(90f, 0f, 0f) + new Vector3(180f * index, 0f, 0f);
                break;
            case 3:
                // Three boxes: index 0 goes to -20, index 1 to 160 and index 2 to 340.
                newObj.transform.localPosition = firstPos + new Vector3(180f * (index-1), 0f, 0f);
                break;
        }

        // The clone copies the template's active state, so it is switched on explicitly.
        newObj.SetActive(true);

        var box = newObj.GetComponent<Activity_RewardListBox>();
        var itemData = GameDataDB.ItemDB.GetData(itemGUID);
        var atlas = ResourceManager.Instance.GetUI(itemData.IconAtlas);
        box.SetItemICON(itemData.IconSprite, atlas, 80);
        box.SetItemName(itemData.Name);
        box.SetItemCount(count);
    }

    private void CreateRewardBox(int index, int itemGUID, int count)
    {
        var newObj = Instantiate(m_BoxPrefab.gameObject) as GameObject;

        newObj.transform.parent = m_BoxPrefab.transform.parent;
        newObj.transform.localScale = Vector3.one;
        // Boxes are placed 180 units apart from the template position; index 3 lands at +540 on x.
        newObj.transform.localPosition = m_BoxPrefab.transform.localPosition + new Vector3(180f * index, 0f, 0f);

        newObj.SetActive(true);

        var box = newObj.GetComponent<Activity_RewardListBox>();
        var itemData = GameDataDB.ItemDB.GetData(itemGUID);
        var atlas = ResourceManager.Instance.GetUI(itemData.IconAtlas);
        box.SetItemICON(itemData.IconSprite, atlas, 80);
        box.SetItemName(itemData.Name);
        box.SetItemCount(count);
    }

    /// <summary>
    /// Text-only variant: it sets the label and creates no reward boxes.
    /// </summary>
    public void SetupMessage(string message, AutoMessageSystem.OnMessageFinishedHandler onFinished)
    {
        this.onFinished = onFinished;
		SetText(message);
	}
	
	public void OnClickConfirm()
    {
        // OnUIFadeOut is handed to the fade as its callback; the window is closed only from there.
        UIFade.FadeOutFadeIn(confirmGO, null, OnUIFadeOut);
	}
	
	void OnUIFadeOut(object obj)
    {
        if(onFinished != null)
        {
            onFinished(null);
        }
		// The destroy comes after the callback, so the caller is notified before the window goes
		// away.
		GameObject.Destroy(gameObject);
	}
	
	void SetText(string content){
		// The label is optional; without it the text is dropped.
		if(uiLabText != null){
			uiLabText.text = content;
		}
	}
	
    public static void ShowVIPItemMessage(AutoMessageSystem.OnMessageFinishedHandler onFinished)
    {
        // Values held in memory take priority over the ones stored in role prefs.
        int[] guids = itemGUIDs;
        if (guids == null || guids.Length == 0)
        {
            guids = SWDApplication.instance.gsScript.RoleGetIntArray(ENUM_RolePrefsInt.LoginVIPItem);
        }  
      
        // With no item ids anywhere, no window opens and the callback runs immediately.
        if (guids == null || guids.Length == 0)
        {
            if (onFinished != null)
            {
                onFinished(null);
            }
            return;
        }

        int[] counts = itemCounts;
        if (counts == null || counts.Length == 0)
        {
            counts = SWDApplication.instance.gsScript.RoleGetIntArray(ENUM_RolePrefsInt.LoginVIPItemCount);
        }

        if (counts == null || counts.Length == 0)
        {
            if (onFinished != null)
            {
                onFinished(null);
            }
            return;
        }

		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("VIPItemWindows");
		
		if(prefab == null)
        {
            if(onFinished != null)
            {
                onFinished(null);
            }
            return;
        }
		
		GameObject newObject = Instantiate(prefab) as GameObject;
		UI_SetupVIPItemWindows script = newObject.GetComponent<UI_SetupVIPItemWindows>();

        // The locals still hold the original arrays, so clearing the static fields afterwards does
        // not affect the window being filled.
        script.SetupVIPItemMessage(guids, counts, onFinished);

        // Both stores are emptied, so the next call finds nothing and goes straight to the
        // callback.
        itemGUIDs = new int[] { };
        itemCounts = new int[] { };

        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.LoginVIPItem, itemGUIDs);
        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.LoginVIPItemCount, itemCounts);
    }
	
	public static void ShowMessage(string message, AutoMessageSystem.OnMessageFinishedHandler onFinished)
    {
		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("VIPItemWindows");
		
		if(prefab == null)
        {
            if(onFinished != null)
            {
                onFinished(null);
            }
            return;
        }
		
		GameObject newObject = Instantiate(prefab) as GameObject;
		UI_SetupVIPItemWindows script = newObject.GetComponent<UI_SetupVIPItemWindows>();

        script.SetupMessage(message, onFinished);
    }

    public static void SetVIPItemValue(int[] itemGUID, int[] count)
    {
        // Null inputs become empty arrays, so the store never receives null; ShowVIPItemMessage
        // treats empty the same as missing.
        if(itemGUID == null)
        {
            itemGUID = new int[] { };
        }
        if(count == null)
        {
            count = new int[] { };
        }
        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.LoginVIPItem, itemGUID);
        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.LoginVIPItemCount, count);

        itemGUIDs = itemGUID;
        itemCounts = count;
    }
}
