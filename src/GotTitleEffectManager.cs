/*
 * A single instance stages the title effect. Play spawns the popup once, saving the avatar's
 * active flag and each listed object's flag before hiding those objects. The popup's start calls
 * MoveRole, which records the avatar pose and tweens it. OnPlayFinished lets OnExit allow leaving,
 * and Exit restores what was saved.
 */
using UnityEngine;
using System.Collections;

public class GotTitleEffectManager : MonoBehaviour {

	private static GotTitleEffectManager instance;

	[SerializeField]private GameObject[] disableGOs;
	/// <summary>
	/// Parallel to disableGOs; filled in Execute and read back in Recover.
	/// </summary>
	private bool[] disableGOsInit;

	private bool avatarInit;
	private Camera avatarCamera;

	[SerializeField]private AudioClip levelUpClip;

	private GameObject uiGO;

	private static GameObject titleGO;

	/// <summary>
	/// Starts true so OnExit permits leaving when nothing is playing; Execute clears it until
	/// OnPlayFinished.
	/// </summary>
	private bool playFinished = true;

	private Vector3 m_InitPosition;
	private Vector3 m_InitScale;

	void Awake()
	{
		instance = this;
	}

	public static void Play(int titleGUID)
	{
		if (instance != null)
			instance.Execute(titleGUID);
	}

	private void Execute(int titleGUID)
	{
		// While uiGO is set, further calls return without spawning.
		if (uiGO != null)
			return;

		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("GotTitleEffect");
		if (prefab == null)
			return;

		avatarInit = SWDApplication.instance.avatarSystem.GetAvatarActive();
		SWDApplication.instance.avatarSystem.SetAvatarActive(true);
		SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.6f,-1.66f,1));
		SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.5f,1.5f,1));
		avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
		if (avatarCamera != null)
			avatarCamera.depth = 10;
		playFinished = false;

		if (disableGOs != null)
		{
			disableGOsInit = new bool[disableGOs.Length];
			for (int i=0;i<disableGOs.Length;i++)
			{
				if (disableGOs[i] != null)
				{
					disableGOsInit[i] = disableGOs[i].activeSelf;
					disableGOs[i].SetActive(false);
				}
			}
		}

		uiGO = GameObject.Instantiate(prefab) as GameObject;

		GotTitleEffectHandler effectHandler = uiGO.GetComponentInChildren<GotTitleEffectHandler>();
		if (effectHandler != null)
			effectHandler.SetTitle(titleGUID);
	}

	public static void OnPlayFinished()
	{
		if (instance != null)
			instance.playFinished = true;
		if (titleGO != null)
			titleGO.SetActive(true);
	}

	public static bool OnExit()
	{
		// Leaving is refused only while an instance exists and its effect has not finished.
		if (instance != null && !instance.playFinished)
			return false;
		return true;
	}

	public static void Exit()
	{
		if (instance != null)
			instance.Recover();
	}

	private void Recover()
	{
		SWDApplication.instance.avatarSystem.SetAvatarActive(avatarInit);
		// These come from ExecuteMove after its 0.6 s wait, and before that they are still zero
		// vectors.
		SWDApplication.instance.avatarSystem.SetAvatarPosition(m_InitPosition);
		SWDApplication.instance.avatarSystem.SetAvatarScale(m_InitScale);

		if (disableGOs != null)
		{
			for (int i=0;i<disableGOs.Length;i++)
			{
				if (disableGOs[i] != null)
					disableGOs[i].SetActive(disableGOsInit[i]);			
			}
		}
		if (avatarCamera != null)
			avatarCamera.depth = 4;
	}

	public static void MoveRole()
	{
		if (instance != null)
			instance.StartCoroutine(instance.ExecuteMove());
	}

	private IEnumerator ExecuteMove()
	{
		yield return new WaitForSeconds(0.6f);

		// Read after the delay, so these hold the avatar's pose at that moment, which after
		// Execute is the pose Execute set.
		m_InitPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
		m_InitScale = SWDApplication.instance.avatarSystem.GetAvatarSize();

		Vector3 destPosition = new Vector3(0,-3.12f,1);
		Vector3 destScale = new Vector3(2.4f,2.4f,1);

		float t = 0;
		while (t < 1.0f)
		{
			// t grows by twice the frame time, so the move takes about 0.5 s. Lerp clamps t, so
			// overshooting 1 lands exactly on the destination.
			t+= Time.deltaTime*2;
			SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(m_InitPosition, destPosition, t));
			SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(m_InitScale, destScale, t));
			yield return 0;
		}
		
		SWDApplication.instance.soundSetting.PlayEffectSound(levelUpClip, 1);
	}
}
