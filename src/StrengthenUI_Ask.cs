/*
 * Yes/no dialog shown for one of two NeedType cases. OpenAskBox stores the callback, fades the
 * dialog in, and sets the message, the icon and which store the mall shortcut opens. Each button
 * fades the dialog out with a bool payload, and OnFadeEnd passes that value to the stored
 * callback. Its Update also drives strengthenSystem.Update every frame while this component is
 * active.
 */
using UnityEngine;

public class StrengthenUI_Ask : MonoBehaviour 
{
    [SerializeField]
    private UILabel uiLabType;
    [SerializeField]
    private UISprite uiSprTypeMoney;
    [SerializeField]
    private UISprite uiSprTypeMaterial;
    [SerializeField]
    private Store_OpenItemMallUI openItemMallUI;
    /// <summary>
    /// Replaced on each OpenAskBox, so only the most recent caller is notified.
    /// </summary>
    public OnSelectedHandler onSelect;

    public delegate void OnSelectedHandler(bool results);

    public enum NeedType
    {
        Mnoey,
        Stuff
    }

    public void OpenAskBox(OnSelectedHandler onSelect, NeedType type)
    {
        this.onSelect = onSelect;

        // Fades nothing out and this dialog in, with no end callback.
        UIFade.FadeOutFadeIn(null, this.gameObject, null, null);

        switch (type)
        {
            case NeedType.Mnoey:
                {
                    if (uiLabType != null)
                    {
                        // The message text is loaded from SentenceManager by sentence ID.
                        uiLabType.text = SentenceManager.GetSystemSentence(3003);
                    }

                    if (uiSprTypeMoney != null)
                    {
                        uiSprTypeMoney.gameObject.SetActive(true);
                    }

                    if (uiSprTypeMaterial != null)
                    {
                        uiSprTypeMaterial.gameObject.SetActive(false);
                    }

                    if (openItemMallUI != null)
                    {
                        // Chooses which store the mall shortcut opens for this case.
                        openItemMallUI.openType = Store_OpenItemMallUI.OpenStoreType.MoneyStore;
                    }
                    break;
                }
            case NeedType.Stuff:
                {
                    if (uiLabType != null)
                    {
                        uiLabType.text = SentenceManager.GetSystemSentence(3004);
                    }

                    if (uiSprTypeMoney != null)
                    {
                        uiSprTypeMoney.gameObject.SetActive(false);
                    }

                    if (uiSprTypeMaterial != null)
                    {
                        uiSprTypeMaterial.gameObject.SetActive(true);
                    }

                    if (openItemMallUI != null)
                    {
                        openItemMallUI.openType = Store_OpenItemMallUI.OpenStoreType.StrengthItemStore;
                    }
                    break;
                }
        }
    }

    public void SetMaterial(string sprName, UIAtlas uiAt = null)
    {
        if(uiSprTypeMaterial == null)
        {
            return;
        }

        if(uiAt != null)
        {
            uiSprTypeMaterial.atlas = uiAt;
        }
        uiSprTypeMaterial.spriteName = sprName;
    }

    void OnFadeEnd(object obj)
    {
        if(onSelect != null)
        {
            // obj is the bool that the clicked button passed to FadeOutFadeIn.
            onSelect((bool)obj);
        }
    }
    public void OnClickCancel()
    {
        // Passes false, so the callback learns the player declined.
        UIFade.FadeOutFadeIn(this.gameObject, null, OnFadeEnd, false);
    }

    public void OnClickMall()
    {
        UIFade.FadeOutFadeIn(this.gameObject, null, OnFadeEnd, true);
    }
	
	void Update()
	{
		// The strengthen system's per-frame update runs only while this component is active and
		// enabled.
		SWDApplication.instance.strengthenSystem.Update();
	}
}
