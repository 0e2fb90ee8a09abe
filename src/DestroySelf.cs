/*
 * On an NGUI click, hides or destroys the target object, then reopens the activity system's parent
 * interface and turns its mask off.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour 
{
	public GameObject target;
    public bool hideObject = false;

	void Start()
    {
	
    }

	private void OnClick()
    {
        if (hideObject)
        {
            target.SetActive(false);
        }
        else
        {
            DestroyObject(target);
        }

        // The activity system is touched only when the application singleton exists.
        if(SWDApplication.instance != null)
        {
                // 重新打開主要介面
    		SWDApplication.instance.activitySystem.IsOpenPerant(true);
    		SWDApplication.instance.activitySystem.MaskSwitch(false);
        }
		
    }
	
}
