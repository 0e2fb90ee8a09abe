/*
 * Switches between a scene background and a masters background. The component registers itself
 * with the masters system on Awake so that BGSwitch can be called through it.
 */
using UnityEngine;

public class Masters_BGManager : MonoBehaviour
{

    [SerializeField]
    GameObject
        sceneBGGO;
    [SerializeField]
    GameObject
        activeBGGO;

    void Awake()
    {
        SWDApplication.instance.mastersSystem.activeBGManager = this;
    }

    /// <summary>
    /// enable shows the masters background and hides the scene one; the atlas is loaded when
    /// enabling and set to null when disabling.
    /// </summary>
    public void BGSwitch(bool enable)
    {
        const bool BtnON = true;

        if (sceneBGGO != null)
        {
            sceneBGGO.SetActive(!enable);
        }

        if (activeBGGO != null)
        {
            activeBGGO.SetActive(enable);

            UISprite activeBgUISprite = activeBGGO.GetComponent<UISprite>();
            // Without a UISprite, only visibility changes.
            if (activeBgUISprite == null)
                return;

            if (enable == BtnON)
                activeBgUISprite.atlas = ResourceManager.Instance.GetUI("Masters_ActiveBg");
            else
                activeBgUISprite.atlas = null;
        }
    }
}
