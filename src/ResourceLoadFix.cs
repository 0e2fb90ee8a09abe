using UnityEngine;

public class ResourceLoadFix : MonoBehaviour {
	
	public GameObject fixTarget;
	private bool activeUpdate;
	void Start () {
		// Local bundles: Traditional Chinese shows the target at once, Simplified Chinese waits
		// for resources, and other languages show nothing. Remote bundles always show it.
		if(SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL)
		{
			if(SWDApplication.instance.language == LanguageType.TraditionalChinese)
			{
				fixTarget.SetActive(true);
			}else if(SWDApplication.instance.language == LanguageType.SimplifiedChinese)
			{
				activeUpdate = true;
			}
		}else
		{
			fixTarget.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Activates once after InitialResourceDone, then stops checking.
		if(activeUpdate && C_AssetBundleMgr.InitialResourceDone)
		{
			fixTarget.SetActive(true);
			activeUpdate = false;
		}
	}
}
