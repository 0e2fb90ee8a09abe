/*
 * Cycles the avatar's idle poses on a frame-count timer through the Animator's Poser float and
 * offers direct pose calls. It also adds the Avatar_WearZoom it forwards zoom changes to.
 */
using UnityEngine;

public class Avatar_Controller : MonoBehaviour
{
	public float changeAnimationTime = 10f;

	private float pose = 3f;

	private float changeCount;

	private int lazyMotionCount = 1;

	private Avatar_WearZoom avatarZoom;

	private Animator avatarAnimator;

	private bool upperEmpty;

	private void Start()
	{
		this.avatarAnimator = base.GetComponent<Animator>();
		this.avatarZoom = base.gameObject.AddComponent<Avatar_WearZoom>();
	}

	private void Update()
	{
		if (SWDApplication.instance.roleSystem != null)
		{
			// While slots 10 and 13 are both empty, the pose is pinned to poser02 once, latched by
			// upperEmpty, and cycling stops until either slot is filled.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] == 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] == 0)
			{
				if (this.upperEmpty)
				{
					return;
				}
				this.upperEmpty = true;
				this.pose = 1f;
				this.avatarAnimator.SetFloat("Poser", this.pose);
				this.changeCount = 0f;
				this.SetInitPose();
				return;
			}
			else
			{
				this.upperEmpty = false;
			}
		}
		if (SWDApplication.instance.dialogueSystem.isActiveDialogue)
		{
			return;
		}
		if (SWDApplication.instance.closeUpSystem.isCloseUp)
		{
			return;
		}
		// Adds a fixed 1/60 per frame, so the default of 10 means about 600 frames between
		// changes; dialogue and close-ups pause the count.
		this.changeCount += 0.0166666675f;
		if (this.changeCount >= this.changeAnimationTime)
		{
			// Poser values run 3, 4, 5, 0, 1, 2, 3 and so on, because pose wraps to 0 once it
			// passes 5.
			if (this.pose > 5f)
			{
				this.pose = 0f;
			}
			this.avatarAnimator.SetFloat("Poser", this.pose);
			this.pose += 1f;
			this.lazyMotionCount++;
			this.changeCount = 0f;
		}
	}

	public void SetInitPose()
	{
		if (this.avatarAnimator == null)
		{
			return;
		}
		this.avatarAnimator.Play("poser02");
		this.avatarAnimator.SetFloat("Poser", 2f);
	}

	public void SetRandomPose(int poseIndex)
	{
		// For example, 9 plays poser06 and 0 plays poser01.
		poseIndex = Mathf.Clamp(poseIndex, 1, 6);
		if (this.avatarAnimator == null)
		{
			this.avatarAnimator = base.GetComponent<Animator>();
		}
		this.avatarAnimator.Play("poser" + poseIndex.ToString("00"));
	}

	public void SetPose(int poseIndex)
	{
		if (this.avatarAnimator == null)
		{
			this.avatarAnimator = base.GetComponent<Animator>();
		}
		this.avatarAnimator.SetFloat("Poser", 0.5f);
		this.avatarAnimator.Play("poser" + poseIndex.ToString("00"));
	}

	public void ChangeWearZoom(WearMode wearMode)
	{
		if (this.avatarZoom == null)
		{
			return;
		}
		this.avatarZoom.ChangeZoom(wearMode);
	}
}
