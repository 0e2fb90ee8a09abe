/*
 * Keeps controlObj hidden during login until the game is ready, then shows it once and stops
 * polling. With network asset bundles, Traditional Chinese waits for the initial resource load and
 * Simplified Chinese waits for the announcement to close. Other languages and other load types
 * leave controlObj alone and keep polling, while local bundles stop at once.
 */
using UnityEngine;

public class Login_ButtonControl : MonoBehaviour
{

    public GameObject controlObj;
    private bool initialDone = false;

    // Update is called once per frame
    void Update()
    {
        if (initialDone)
            return;

        if (SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_NET)
        {
            switch (SWDApplication.instance.language)
            {
                case LanguageType.TranditionalChinese:
                    if (!C_AssetBundleMgr.InitialResourceDone)
                    {
                        controlObj.SetActive(false);
                    }
                    else
                    {
                        controlObj.SetActive(true);
                        // Once this is set, Update returns straight away and controlObj is never
                        // touched again.
                        initialDone = true;
                    }

                    break;

                case LanguageType.SimplifiedChinese:
                    if (!SWDApplication.instance.tempDataSystem.closeAnnounce)
                    {
                        controlObj.SetActive(false);
                    }
                    else
                    {
                        controlObj.SetActive(true);
                        initialDone = true;
                    }
                    break;
            }
        }
        else if (SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL)
        {
            // Local bundles mark setup as done without changing controlObj's active state.
            initialDone = true;
        }
    }
}
