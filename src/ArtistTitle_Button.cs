/*
 * Opens the title screen from a button click. It hides the listed objects, creates the screen from
 * the "ArtistTitle" prefab, raises the StarCamera depth to 10 and passes OnQuit to
 * ArtistTitleSystem.OpenSystem. When the screen closes, OnQuit destroys it, restores the depth and
 * shows the objects again.
 */
using UnityEngine;

/// <summary>
/// <para>用於開啟藝人稱號查詢功能的按鈕。</para>
/// </summary>
public class ArtistTitle_Button : MonoBehaviour
{
	/// <summary>
	/// <para>其他要隱藏的物件。</para>
	/// </summary>
	[SerializeField]
	private GameObject[] otherGOs;

	/// <summary>
	/// <para>克隆物件。</para>
	/// </summary>
	private GameObject clone;

	/// <summary>
	/// <para>場景用攝影機。</para>
	/// </summary>
	private Camera avatarCamera;

	/// <summary>
	/// <para>攝影機取得時的原始深度。</para>
	/// </summary>
	private float avatarCameraDepth = 4f;

	/// <summary>
	/// <para>系統初始化。</para>
	/// </summary>
	private void Awake()
	{
		/* 取得 avatar 物件上的 Camera component */
		var avatarCameraGO = GameObject.Find("StarCamera");
		// Without a StarCamera object, every depth change is skipped.
		if (avatarCameraGO != null)
				avatarCamera = avatarCameraGO.camera;
	}

	/// <summary>
	/// <para>點擊藝人資訊按鈕，會執行開啟藝人稱號介面的功能。</para>
	/// </summary>
	private void OnClick()
	{
		OtherSwitch(false);

		GameObject go = ResourceManager.Instance.GetGameObjectPrefab("ArtistTitle");
		if (go == null)
		{
			SWDApplication.UniWarningDebug("找不到藝人稱號查詢系統的介面預製物！");
			return;
		}

		clone = Instantiate(go) as GameObject;

		ArtistTitleSystem titleSys = clone.GetComponent<ArtistTitleSystem>();
		if (titleSys == null)
		{
			SWDApplication.UniWarningDebug("找不到執行腳本:ArtistTitleSystem");
			// When the prefab lacks the system script, the hidden objects come back and the clone
			// is removed.
			OtherSwitch(true);
			Destroy(clone);
			return;
		}

		if (avatarCamera != null)
		{
			// The depth is saved on each open, so OnQuit restores whatever depth the camera had.
			avatarCameraDepth = avatarCamera.depth;
			avatarCamera.depth = 10f;
		}

		titleSys.OpenSystem(OnQuit);
	}

	/// <summary>
	/// <para>離開藝人稱號系統時所做的事情。</para>
	/// </summary>
	private void OnQuit(object obj)
	{
		// Runs as the system's finish callback, including straight away when the system has no UI
		// manager.
		Destroy(clone);

		if (avatarCamera != null)
			avatarCamera.depth = avatarCameraDepth;

		OtherSwitch(true);
	}

	/// <summary>
	/// <para>開啟或關閉其他物件。</para>
	/// </summary>
	private void OtherSwitch(bool sw)
	{
		if (otherGOs != null)
		{
			for (int i = 0; i < otherGOs.Length; i++)
			{
				if (otherGOs[i] != null)
					otherGOs[i].SetActive(sw);
			}
		}
	}
}
