/*
 * Fills the ability labels of the role panel from SWDApplication's role system in one of two
 * modes, switched by a button. OnEnable and OnClickChange both call SetRoleValue and then
 * ButtonGOSwitch with the shared m_IsShowTotal flag, so the labels and the toggle buttons show the
 * same mode. SetRoleValue passes each label and its ability type to SetValue. SetValue writes
 * either the total or a "base + added" breakdown, colored by whether the base has reached its
 * maximum.
 */
using UnityEngine;

public class UI_SetRoleProperties : MonoBehaviour {

	[SerializeField]
	private UILabel artActing;
	[SerializeField]
	private UILabel artSong;
	[SerializeField]
	private UILabel artManners;
	[SerializeField]
	private UILabel artEloquence;
	[SerializeField]
	private UILabel artDynamic;
	[SerializeField]
	private UILabel artWit;
	[SerializeField]
	private UILabel artConfidence;
	[SerializeField]
	private UILabel artPhysical;
	[SerializeField]
	private UILabel artSexy;
	[SerializeField]
	private UILabel artRebellion;
	[SerializeField]
	private UILabel artAffinity;
	[SerializeField]
	private UILabel artFashion;
	[SerializeField]
	private UILabel artFame;
	[SerializeField]
	private UILabel artViews;
	[SerializeField]
	private UILabel artPressure;
	[SerializeField]
	private UILabel artFatigue;

	/// <summary>
	/// Color for values whose base is below the maximum; maxColor marks a base at or above
	/// GetMaxAbility.
	/// </summary>
	[SerializeField]
	private Color normalColor = new Color(69f / 255f, 131f / 255f, 198f / 255f);
	[SerializeField]
	private Color maxColor = new Color(197f / 255f, 73f / 255f, 106f / 255f);
	/// <summary>
	/// Two toggle buttons: index 0 is shown in breakdown mode and index 1 in total mode.
	/// </summary>
	[SerializeField]
	private GameObject[] m_ButtonGOs;

	/// <summary>
	/// Starts in total mode and is not reset in OnEnable, so the panel reopens in the mode that was
	/// last chosen.
	/// </summary>
	private bool m_IsShowTotal = true;//初始附加模式

	void OnEnable() {
		SetRoleValue(m_IsShowTotal);
		ButtonGOSwitch(m_IsShowTotal);
	}

	public void OnClickChange() {
		m_IsShowTotal = !m_IsShowTotal;
		SetRoleValue(m_IsShowTotal);
		ButtonGOSwitch(m_IsShowTotal);
	}

	private void ButtonGOSwitch(bool isShowTotal) {
		// With fewer than two references the indexing below would fail, so it only logs a warning
		// and leaves the buttons as they are.
		if (m_ButtonGOs == null || m_ButtonGOs.Length < 2) {
            SWDApplication.UniWarningDebug("Warning:未設置切換按鈕參照!");
            return;
		}
		m_ButtonGOs[0].SetActive(!isShowTotal);
		m_ButtonGOs[1].SetActive(isShowTotal);
	}

	private void SetRoleValue(bool isShowTotal) {
		RoleSystem roleSystem = SWDApplication.instance.roleSystem;//取得角色系統
        if (roleSystem == null)
        {
            return;
        }
        SetValue(roleSystem, artActing, ENUM_AbilityType.ENUM_AbilityType_Acting, isShowTotal);
		SetValue(roleSystem, artSong, ENUM_AbilityType.ENUM_AbilityType_Song, isShowTotal);
		SetValue(roleSystem, artManners, ENUM_AbilityType.ENUM_AbilityType_Manners, isShowTotal);
		SetValue(roleSystem, artEloquence, ENUM_AbilityType.ENUM_AbilityType_Eloquence, isShowTotal);
		SetValue(roleSystem, artDynamic, ENUM_AbilityType.ENUM_AbilityType_Dynamic, isShowTotal);
		SetValue(roleSystem, artWit, ENUM_AbilityType.ENUM_AbilityType_Wit, isShowTotal);
		SetValue(roleSystem, artConfidence, ENUM_AbilityType.ENUM_AbilityType_Confidence, isShowTotal);
		SetValue(roleSystem, artPhysical, ENUM_AbilityType.ENUM_AbilityType_Physical, isShowTotal);
		SetValue(roleSystem, artSexy, ENUM_AbilityType.ENUM_AbilityType_Sexy, isShowTotal);
		SetValue(roleSystem, artRebellion, ENUM_AbilityType.ENUM_AbilityType_Rebellion, isShowTotal);
		SetValue(roleSystem, artAffinity, ENUM_AbilityType.ENUM_AbilityType_Affinity, isShowTotal);
		SetValue(roleSystem, artFashion, ENUM_AbilityType.ENUM_AbilityType_Fashion, isShowTotal);
		SetValue(roleSystem, artFame, ENUM_AbilityType.ENUM_AbilityType_Fame, isShowTotal);
		SetValue(roleSystem, artViews, ENUM_AbilityType.ENUM_AbilityType_Views, isShowTotal);
		SetValue(roleSystem, artPressure, ENUM_AbilityType.ENUM_AbilityType_Pressure, isShowTotal);

		// Fatigue gets a fixed "%" text rather than a value from the role system.
		if (artFatigue != null) {
			artFatigue.text = "%";
		}
	}


	private void SetValue(RoleSystem roleSystem, UILabel uiLab, ENUM_AbilityType type, bool isShowTotal) {
		bool TrueType = true;
		bool FalseType = false;
		// A missing label only logs its ability type; the caller still fills the other abilities.
		if (uiLab == null) {
            SWDApplication.UniWarningDebug("Warning:未設置介面參照! :" + type);
            return;
		}
		if (roleSystem == null) {
			return;
		}

        int baseValue = roleSystem.GetBaseAbility(type);
        
        if (isShowTotal == FalseType) {
            int addValue = roleSystem.GetAddAbility(type);
            // Capped case: the base is wrapped in the maxColor code from ConvertColorToHexCode.
            // With base 100, max 100 and added 5, the text is the maxColor code, "100", the
            // normalColor code, " + 5" and "[-]".
            if (baseValue >= roleSystem.GetMaxAbility(type))//若是最高值
            {
                if (addValue > 0) {
                    uiLab.text = SWDApplication.ConvertColorToHexCode(maxColor) + baseValue
                        + SWDApplication.ConvertColorToHexCode(normalColor) + " + " + addValue + "[-]";//標紅值和標藍值
                }
                else {
                    uiLab.text = SWDApplication.ConvertColorToHexCode(maxColor) + baseValue + "[-]";
                }                
            // A white label color leaves the inline color codes to decide the visible colors.
            uiLab.color = Color.white;
            }
            else {//若不是最高值

                // Below the cap the whole label takes normalColor. Base 40 with added 0 shows just
                // "40"; with added 3 it shows "40 + 3".
                if (addValue > 0) {
                    uiLab.text = baseValue.ToString() + " + " + addValue.ToString();
                }
                else {
                    uiLab.text = baseValue.ToString();
                }
                uiLab.color = normalColor;
            }
        }
        else if (isShowTotal == TrueType)
        {
            uiLab.text = roleSystem.GetTotalAbility(type).ToString();
            // Total mode colors by the base value, not the total, so a base below the cap stays
            // normalColor even when the total is above the maximum.
            if (baseValue >= roleSystem.GetMaxAbility(type)) {
                uiLab.color = maxColor;
            }
            else uiLab.color = normalColor;
        }
    }

}
