/*
 * Shows, for the notice the player is contacting, each required ability with its needed value and
 * either a reached icon or the current value. OnEnable loads the notice template from
 * ConatctingNotice and shows the panel; when no notice is set, it hides the panel and shows
 * statusUI. Start hands this component to the notice system. UpdateCurrentValue is public so
 * values can be recomputed, but it relies on SetNeedValue having filled abilityTypes and
 * needValues. The current value is the role's ability plus bonuses from worn clothes.
 */
using UnityEngine;

public class Notice_ConditionCompare : MonoBehaviour 
{
    public GameObject mainPanel;
    public UISprite[] abilityIcons;
    public UILabel[] needValuesLabel;
    public UILabel[] currentValuesLabel;
    public UISprite[] reachIcons;
    public GameObject statusUI;
    public GameObject strengthenButton;

    private S_Notice_Tmp noticeTmp;
    private ENUM_AbilityType[] abilityTypes;
    /// <summary>
    /// Filled with four entries from the template's first four slots, so abilityIcons,
    /// needValuesLabel, currentValuesLabel and reachIcons must not be longer than four.
    /// </summary>
    private int[] needValues;
	// Use this for initialization
	void Start () 
    {
        SWDApplication.instance.noticeSystem.InitialConditionCompare(this);
	}

    void OnEnable()
    {
        if (SWDApplication.instance.noticeSystem.ConatctingNotice != 0)
        {
            noticeTmp = GameDataDB.NoticeDB.GetData(SWDApplication.instance.noticeSystem.ConatctingNotice);
            // If the template is missing, the panel state is left as it was.
            if (noticeTmp != null)
            {
                mainPanel.SetActive(true);
                SetNeedValue();
                
                //設定實力快照取消提示及開啟加強按鈕
                if (statusUI != null)
                {
                    statusUI.SetActive(false);
                }
                if (strengthenButton != null)
                {
                    strengthenButton.SetActive(true);
                }
            }
        }
        else
        {
            mainPanel.SetActive(false);
            if (statusUI != null)
            {
                statusUI.SetActive(true);
            }
            if (strengthenButton != null)
            {
                strengthenButton.SetActive(false);
            }
        }
    }
	
    private void SetNeedValue()
    {
        abilityTypes = new ENUM_AbilityType[] {noticeTmp.AbilityType1,noticeTmp.AbilityType2,noticeTmp.AbilityType3,noticeTmp.AbilityType4 };
        needValues = new int[] {noticeTmp.AbilityValue1,noticeTmp.AbilityValue2,noticeTmp.AbilityValue3,noticeTmp.AbilityValue4 };

        for (int i = 0; i < abilityIcons.Length; i++)
        {
            if (abilityTypes[i] == ENUM_AbilityType.ENUM_AbilityType_Empty)
            {
                abilityIcons[i].enabled = false;
            }
            else
            {
                // An ability whose enum value is 3, for example, uses "Icon_Ability_3".
                abilityIcons[i].spriteName = "Icon_Ability_" + (int)abilityTypes[i];
                abilityIcons[i].enabled = true;
            }
        }
        for (int i = 0; i < needValuesLabel.Length; i++)
        {
            // A need value of -1 marks an unused slot and hides its label.
            if (needValues[i] == -1)
            {
                needValuesLabel[i].enabled = false;
            }
            else
            {
                needValuesLabel[i].enabled = true;
                needValuesLabel[i].text = needValues[i].ToString();
            }
        }

        UpdateCurrentValue();
    }

    public void UpdateCurrentValue()
    {
        // Without a contacting notice, abilityTypes may never have been filled, so the method
        // returns before reading it.
        if (SWDApplication.instance.noticeSystem.ConatctingNotice == 0) return;

        for (int labelIndex = 0; labelIndex < currentValuesLabel.Length; labelIndex++)
        {
            if (abilityTypes[labelIndex] == ENUM_AbilityType.ENUM_AbilityType_Empty)
            {
                reachIcons[labelIndex].enabled = false;
                currentValuesLabel[labelIndex].enabled = false;
            }
            else
            {
                int sumPlusValue = 0;
                // Walks 20 wear slots. A slot adds to the sum only when its clothes id has both a
                // template and a clothes data entry. Each of the item's four ability slots that
                // matches this ability then adds its base value plus the item's own added value.
                for (int wearIndex = 0; wearIndex < 20; wearIndex++)
                {
                    int plusValueType = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[wearIndex];
                    S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(plusValueType);
                    if (tmp != null)
                    {
                        S_ClothesData clothesData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData[plusValueType];
                        if (clothesData != null)
                        {
                            if (tmp.AbilityType1 == abilityTypes[labelIndex]) sumPlusValue += tmp.AbilityValue1 + clothesData.iAddValue1;
                            if (tmp.AbilityType2 == abilityTypes[labelIndex]) sumPlusValue += tmp.AbilityValue2 + clothesData.iAddValue2;
                            if (tmp.AbilityType3 == abilityTypes[labelIndex]) sumPlusValue += tmp.AbilityValue3 + clothesData.iAddValue3;
                            if (tmp.AbilityType4 == abilityTypes[labelIndex]) sumPlusValue += tmp.AbilityValue4 + clothesData.iAddValue4;
                        }
                    }
                }
                SWDApplication.UniWarningDebug(abilityTypes[labelIndex] + " : " + sumPlusValue);
                // For example, a base of 30 plus 12 from clothes against a need of 40 gives 42, so
                // the reached icon shows and the number is hidden.
                int value = SWDApplication.instance.roleSystem.GetAbility(abilityTypes[labelIndex]) + sumPlusValue;

                if (value >= needValues[labelIndex])
                {
                    reachIcons[labelIndex].enabled = true;
                    currentValuesLabel[labelIndex].enabled = false;
                }
                else
                {
                    reachIcons[labelIndex].enabled = false;
                    currentValuesLabel[labelIndex].enabled = true;
                    currentValuesLabel[labelIndex].text = value.ToString();
                }
            }
        }

        SWDApplication.UniWarningDebug("[Notice_ConditionCompare]Update Ability Values");
    }

}
