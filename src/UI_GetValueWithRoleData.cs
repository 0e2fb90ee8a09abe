/*
 * Shows one player value, chosen by dataType, in a label and keeps it in step with the role
 * systems. GetDataText builds the current text and textTmp holds what is displayed. Update polls
 * each frame: integers count upward in steps, drops and non-numeric text snap at once, and
 * reaching the value pulses the label through TipEffect. Minus and RuningSwitch let other code
 * lower the shown number and stop the polling.
 */
using System.Collections;
using UnityEngine;

public class UI_GetValueWithRoleData : MonoBehaviour
{
	public enum DataType
	{
		None,
		RoleName,
		RoleBirthday,
		RoleBloodType,
		RoleHairType,
		RoleHairColor,
		RoleEyeType,
		RoleEyeColor,
		RoleLipType,
		RoleLipColor,
		RoleAP,
		RoleMoney,
		RoleDiamond,
		RoleMaxAP,
		RoleLevel,
		RoleID,
		RoleFriend,
		RoleFriendMax,
		RoleFriendApply,
		SalonPurchasePriceMoney,
		SalonPurchasePriceDiamond,
		AddAPSec,
		RoleNoticeExecuteAvailableTimes,
		LoveDateRemainTime,
		TotalClothes,
		VIPLevel
	}

	public DataType dataType;

	public UILabel textLabel;

	private float m_Timer;

	private string textTmp = string.Empty;

	/// <summary>
	/// While false, Update leaves the label alone, so a number lowered by Minus stays lowered.
	/// </summary>
	private bool m_Runing = true;

	private Vector3 m_InitScale = Vector3.one;

	/// <summary>
	/// Static, so it pauses upward counting for every instance at once; drops are still applied.
	/// </summary>
	public static bool isPauseAdd = false;

	private void Start()
	{
		textTmp = GetDataText();
		textLabel.text = textTmp;
		// The cached scale is the base TipEffect grows from and restores.
		m_InitScale = textLabel.transform.localScale;
	}

	private void OnEnable()
	{
		// Re-enabling jumps straight to the current value with no counting.
		if (!GetDataText().Equals(textTmp))
		{
			textTmp = GetDataText();
			textLabel.text = textTmp;
		}
	}

	public void Minus(int value)
	{
		int shownValue = 0;
		// Changes only the display, clamped at 0: shown 30 minus 50 gives 0; non-numeric text is
		// left untouched.
		if (int.TryParse(textTmp, out shownValue))
		{
			shownValue -= value;
			shownValue = Mathf.Max(0, shownValue);
			textTmp = shownValue.ToString();
			textLabel.text = textTmp;
		}
	}

	public void RuningSwitch(bool sw)
	{
		m_Runing = sw;
	}

	private void Update()
	{
		if (!m_Runing || GetDataText().Equals(textTmp))
		{
			return;
		}
		if (int.TryParse(textTmp, out var shownValue))
		{
			// Reached only when textTmp parsed as an integer; data text that does not parse is
			// shown at once.
			if (!int.TryParse(GetDataText(), out var dataValue) || dataValue < shownValue)
			{
				textTmp = GetDataText();
				textLabel.text = textTmp;
				return;
			}
			// Counting waits while paused, but the drop check above still snaps downward.
			if (isPauseAdd)
			{
				return;
			}
			float stepInterval = 0.025f;
			m_Timer += Time.deltaTime;
			// One step per 0.025 seconds of accumulated frame time; the timer restarts at zero
			// rather than carrying the excess.
			if (!(m_Timer < stepInterval))
			{
				m_Timer = 0f;
				int step = dataValue - shownValue;
				// Gaps above 10 close by 30 percent rounded, smaller ones by 1: shown 100 toward
				// 200 goes 130, 151, 166, 176 and on, ending in steps of 1.
				step = ((Mathf.Abs(step) > 10) ? Mathf.RoundToInt((float)step * 0.3f) : ((step < 0) ? (-1) : 1));
				textTmp = (shownValue + step).ToString();
				textLabel.text = textTmp;
				if (GetDataText().Equals(textTmp))
				{
					// Runs on the application object, so the pulse goes on even if this
					// component's object is disabled meanwhile.
					SWDApplication.instance.StartCoroutine(TipEffect());
				}
			}
		}
		else
		{
			textTmp = GetDataText();
			textLabel.text = textTmp;
		}
	}

	private string GetDataText()
	{
		// Data types without a case here, such as RoleBirthday, yield an empty string.
		string result = string.Empty;
		switch (dataType)
		{
		case DataType.RoleName:
			result = SWDApplication.instance.roleSystem.GetRoleName();
			break;
		case DataType.RoleAP:
			result = SWDApplication.instance.roleSystem.GetRole_AP().ToString();
			break;
		case DataType.RoleMoney:
			result = SWDApplication.instance.roleSystem.GetRole_Money().ToString();
			break;
		case DataType.RoleDiamond:
			result = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();
			break;
		case DataType.RoleMaxAP:
			result = SWDApplication.instance.roleSystem.GetRole_MaxAP().ToString();
			break;
		case DataType.RoleLevel:
			result = SWDApplication.instance.roleSystem.GetRole_Level().ToString();
			break;
		case DataType.RoleID:
			result = SWDApplication.GetHexadecimalString(SWDApplication.instance.roleSystem.GetRoleID());
			break;
		case DataType.RoleFriend:
			result = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Count.ToString();
			break;
		case DataType.RoleFriendMax:
			result = SWDApplication.instance.roleSystem.GetMaxFriendCount().ToString();
			break;
		case DataType.RoleFriendApply:
		{
			int applyCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
			// The pending friend request count shown is capped at GetRole_ApplyCount.
			if (applyCount > SWDApplication.instance.roleSystem.GetRole_ApplyCount())
			{
				applyCount = SWDApplication.instance.roleSystem.GetRole_ApplyCount();
			}
			result = applyCount.ToString();
			break;
		}
		case DataType.SalonPurchasePriceMoney:
			result = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalPrice().ToString();
			break;
		case DataType.SalonPurchasePriceDiamond:
			result = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalDiamond().ToString();
			break;
		case DataType.AddAPSec:
		{
			int surplusSeconds = SWDApplication.instance.roleSystem.surplusTime;
			// Seconds as mm:ss: 125 gives 02:05.
			result = (surplusSeconds / 60).ToString("00") + ":" + (surplusSeconds % 60).ToString("00");
			break;
		}
		case DataType.LoveDateRemainTime:
			result = SWDApplication.instance.loveDateSystem.GetDateRemainTimeString();
			break;
		case DataType.TotalClothes:
			result = string.Format(SentenceManager.GetSystemSentence(3214), SWDApplication.instance.roleSystem.GetClothesCounte(), SWDApplication.instance.roleSystem.GetMaxClothesCounte());
			break;
		case DataType.VIPLevel:
			result = SWDApplication.instance.roleSystem.GetVIPLevel().ToString();
			break;
		}
		return result;
	}

	/// <summary>
	/// Grows to 1.75 times the base scale in about 0.2 seconds, since t rises by five per second,
	/// shrinks back the same way, then restores the exact base; the label is checked every frame
	/// because it may be destroyed meanwhile.
	/// </summary>
	private IEnumerator TipEffect()
	{
		if (textLabel == null)
		{
			yield break;
		}
		Vector3 init = m_InitScale;
		Vector3 dest = m_InitScale * 1.75f;
		float t = 0f;
		while (t < 1f)
		{
			if (textLabel == null)
			{
				yield break;
			}
			t += Time.deltaTime * 5f;
			textLabel.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		while (t > 0f)
		{
			if (textLabel == null)
			{
				yield break;
			}
			t -= Time.deltaTime * 5f;
			textLabel.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		if (!(textLabel == null))
		{
			textLabel.transform.localScale = init;
		}
	}
}
