/*
 * Shows a one-off popup built from the "BlessingWindows" prefab, either with a login blessing
 * amount or with any message text. The pending amount is kept both in a static field and in role
 * prefs under LoginBlessing. ShowBlessingMessage prefers the static value and falls back to the
 * pref. After showing the amount it clears both, so each amount appears once. The caller's
 * callback runs when the window is confirmed, or straight away when there is nothing to show or
 * the prefab can't be loaded, so the caller's follow-up still goes ahead.
 */
using UnityEngine;

public class UI_SetupBlessingWindows : MonoBehaviour
{
	[SerializeField]
	UILabel uiLabText;

	[SerializeField]
	GameObject confirmGO;

	/// <summary>
	/// In-memory copy of the pending amount, written together with the pref by SetBlessingValue and
	/// reset to 0 after showing; it is checked first, so a value set this session is used without
	/// reading prefs.
	/// </summary>
	static int blessingValue = 0;

	//delegate
	AutoMessageSystem.OnMessageFinishedHandler onFinished;

	public void SetupBlessingMessage(int value, AutoMessageSystem.OnMessageFinishedHandler onFinished)
	{
		this.onFinished = onFinished;
		string text = string.Format(SentenceManager.GetSystemSentence(1243), value);
		this.SetText(text);
	}

	public void SetupMessage(string message, AutoMessageSystem.OnMessageFinishedHandler onFinished)
	{
		this.onFinished = onFinished;
		this.SetText(message);
	}

	//UGUI event
	public void OnClickConfirm()
	{
		// The fade receives OnUIFadeOut as its callback, so the caller's callback and the window's
		// destruction happen through the fade rather than at once.
		UIFade.FadeOutFadeIn(confirmGO, null, OnUIFadeOut, null, 0f, true);
	}
	
	void OnUIFadeOut(object obj)
	{
		if (onFinished != null)
			onFinished(null);
		
		Destroy(this.gameObject);
	}

	void SetText(string content)
	{
		if(uiLabText != null)
			uiLabText.text = content;
	}
    
    public static void ShowBlessingMessage(AutoMessageSystem.OnMessageFinishedHandler onFinished)
    {
        int blessingValueTemp = blessingValue;
        // Example: static 0 and pref 50 shows 50, then both become 0, so a second call only fires
        // onFinished.
        if (blessingValueTemp <= 0)
        {
            blessingValueTemp = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.LoginBlessing);
        }

        if (blessingValueTemp <= 0)
        {
            if (onFinished != null)
                onFinished(null);

            return;
        }

        GameObject texObj = ResourceManager.Instance.GetGameObjectPrefab("BlessingWindows");
        if (texObj == null)
        {
            if (onFinished != null)
                onFinished(null);

            return;
        }

        GameObject realObj = Instantiate(texObj) as GameObject;
        UI_SetupBlessingWindows ui = realObj.GetComponent<UI_SetupBlessingWindows>();
        ui.SetupBlessingMessage(blessingValueTemp, onFinished);
        // Both stores are cleared only after the window has been created.
        blessingValue = 0;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginBlessing, 0);
    }

	/// <summary>
	/// Uses the same prefab but leaves the blessing state untouched.
	/// </summary>
	public static void ShowMessage(string message, AutoMessageSystem.OnMessageFinishedHandler onFinished)
	{
		GameObject texObj = ResourceManager.Instance.GetGameObjectPrefab("BlessingWindows");
		if (texObj == null)
		{
			if (onFinished != null)
				onFinished(null);
			
			return;
		}
		
		GameObject realObj = Instantiate(texObj) as GameObject;
		UI_SetupBlessingWindows ui = realObj.GetComponent<UI_SetupBlessingWindows>();
		ui.SetupMessage(message, onFinished);
	}

    public static void SetBlessingValue(int value)
    {
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginBlessing, value);
        blessingValue = value;
    }
}
