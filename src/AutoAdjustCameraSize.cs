using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AutoAdjustCameraSize : MonoBehaviour
{
	private Camera target;

	void Start()
	{
		target = this.GetComponent<Camera>();
        
		CameraSizeAdjust();
	}

	
    // 相機調整為黑邊
	public void CameraSizeAdjust()
	{
		if(target!=null)
		{
			// 使用固定的基準，讓UI方便製作
			float fixValue = 1f;
            float fixFOV = 50f;
			Vector2 screen_Size = new Vector2(Screen.width, Screen.height);
			Debug.Log(screen_Size);

			#if UNITY_EDITOR_WIN
			target.orthographicSize = fixValue;
            #else
            target.orthographicSize = fixValue;
            target.fieldOfView = fixFOV;
			#endif
		}
    }

    // 相機調整為 Clamp 切掉左右兩邊
    private void CameraSpecialAdjust()
    {
        if (target != null)
        {
            float specialSize = 150; //新模型:150 /舊模型:100
            target.orthographicSize = specialSize;
            Debug.Log("CameraSpecialAdjust Adjust Success");
        }
    }
}
