using UnityEngine;

/// <summary>
/// Base for a prize list page; subclasses build it from the object array passed by the screen.
/// </summary>
public abstract class ActivityRewardList : MonoBehaviour
{
	/// <summary> 依照標誌旗祥或其他參考建立清單 </summary>

	public abstract void Create(object[] objs);

	/// <summary> 點擊返回按鈕時時 </summary>

	public void OnClickReturn()
	{
		// Closing goes through the global festival system, not the screen that opened the list.
		ActivityFestivalSystem.instance.uiManager.OnClickReturnRewardList();
	}
}
