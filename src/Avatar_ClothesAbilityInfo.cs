/*
 * Fills a panel of up to four ability rows for one clothing item from the clothes table. Shop mode
 * shows the table's base values, and only for items the player does not own. SetAbilityInformation
 * shows owned items, with each base value plus the player's own added value. Rows whose value is
 * zero are left untouched, and after the owned panel is filled LabelProblemFixed toggles every
 * label off and on.
 */
using UnityEngine;

public class Avatar_ClothesAbilityInfo : MonoBehaviour
{
    public UILabel clothesName;
    public UILabel[] abilityLabel;
    public UILabel[] abilityValue;

    private void Start()
    {
    }

    public void ResetClothesAbilityInfo()
    {
        // Assumes both label arrays hold at least four entries. Only the first four slots are
        // cleared.
        clothesName.text = string.Empty;
        abilityLabel[0].text = string.Empty;
        abilityLabel[1].text = string.Empty;
        abilityLabel[2].text = string.Empty;
        abilityLabel[3].text = string.Empty;
        abilityValue[0].text = string.Empty;
        abilityValue[1].text = string.Empty;
        abilityValue[2].text = string.Empty;
        abilityValue[3].text = string.Empty;
    }

    public void SetAbilityInformationShopMode(int clothesID)
    {
        S_Clothes_Tmp TmpData = GameDataDB.ClothesDB.GetData(clothesID);
        if (TmpData == null)
        {
            return;
        }

        // Owned items are left to SetAbilityInformation, so this mode returns without changing the
        // panel.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesID))
        {
            return;
        }

        clothesName.text = TmpData.Name;
        if (TmpData.AbilityValue1 != 0)
        {
            abilityLabel[0].text = S_Ability.GetAbilityWord(TmpData.AbilityType1);
            // Shop mode prints the raw table value, so for example 4 becomes +4.
            abilityValue[0].text = GetAddOrSub(TmpData.AbilityValue1) + TmpData.AbilityValue1.ToString();
        }

        if (TmpData.AbilityValue2 != 0)
        {
            abilityLabel[1].text = S_Ability.GetAbilityWord(TmpData.AbilityType2);
            abilityValue[1].text = GetAddOrSub(TmpData.AbilityValue2) + TmpData.AbilityValue2.ToString();
        }

        if (TmpData.AbilityValue3 != 0)
        {
            abilityLabel[2].text = S_Ability.GetAbilityWord(TmpData.AbilityType3);
            abilityValue[2].text = GetAddOrSub(TmpData.AbilityValue3) + TmpData.AbilityValue3.ToString();
        }

        if (TmpData.AbilityValue4 != 0)
        {
            abilityLabel[3].text = S_Ability.GetAbilityWord(TmpData.AbilityType4);
            abilityValue[3].text = GetAddOrSub(TmpData.AbilityValue4) + TmpData.AbilityValue4.ToString();
        }

        SWDApplication.UniWarningDebug("Set Clothes Ability Info Success Shop Mode");
    }

    public void SetAbilityInformation(int clothesID)
    {
        S_Clothes_Tmp tmpData = GameDataDB.ClothesDB.GetData(clothesID);
        if (tmpData == null)
        {
            SWDApplication.UniWarningDebug("ClothesTmp Null : " + clothesID);
            return;
        }

        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesID))
        {
            return;
        }

        // Cleared first so that slots whose summed value is zero end up blank instead of showing
        // text from a previous item.
        ResetClothesAbilityInfo();
        S_ClothesData tmpAbility = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData[clothesID];

        // Each final value is the table base plus the owned bonus. For example, base 5 with bonus
        // 3 shows +8, and base 2 with bonus -4 shows -2.
        int iAbilityValue1 = tmpData.AbilityValue1 + tmpAbility.iAddValue1;
        int iAbilityValue2 = tmpData.AbilityValue2 + tmpAbility.iAddValue2;
        int iAbilityValue3 = tmpData.AbilityValue3 + tmpAbility.iAddValue3;
        int iAbilityValue4 = tmpData.AbilityValue4 + tmpAbility.iAddValue4;

        clothesName.text = tmpData.Name;
        if (iAbilityValue1 != 0)
        {
            abilityLabel[0].text = S_Ability.GetAbilityWord(tmpData.AbilityType1);
            abilityValue[0].text = GetAddOrSub(iAbilityValue1) + iAbilityValue1.ToString();
        }

        if (iAbilityValue2 != 0)
        {
            abilityLabel[1].text = S_Ability.GetAbilityWord(tmpData.AbilityType2);
            abilityValue[1].text = GetAddOrSub(iAbilityValue2) + iAbilityValue2.ToString();
        }

        if (iAbilityValue3 != 0)
        {
            abilityLabel[2].text = S_Ability.GetAbilityWord(tmpData.AbilityType3);
            abilityValue[2].text = GetAddOrSub(iAbilityValue3) + iAbilityValue3.ToString();
        }

        if (iAbilityValue4 != 0)
        {
            abilityLabel[3].text = S_Ability.GetAbilityWord(tmpData.AbilityType4);
            abilityValue[3].text = GetAddOrSub(iAbilityValue4) + iAbilityValue4.ToString();
        }
        LabelProblemFixed();
        SWDApplication.UniWarningDebug("Set Clothes Ability Info Success");
    }

    private string GetAddOrSub(int value)
    {
        // Only positive values get a prefix. Negative numbers already carry their minus sign from
        // ToString, and zero gets nothing.
        if (value > 0)
        {
            return "+";
        }
        else if (value < 0)
        {
            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    private void LabelProblemFixed()
    {
        // Turns every label off and then back on, so each one runs its disable and enable handlers
        // again after its text has changed.
        clothesName.enabled = false;
        clothesName.enabled = true;

        // Indexes abilityValue using abilityLabel's length, so abilityValue must be at least as
        // long as abilityLabel.
        for (int i = 0; i < abilityLabel.Length; ++i)
        {
            abilityLabel[i].enabled = false;
            abilityValue[i].enabled = false;
        }
        for (int i = 0; i < abilityLabel.Length; ++i)
        {
            abilityLabel[i].enabled = true;
            abilityValue[i].enabled = true;
        }
    }
}
