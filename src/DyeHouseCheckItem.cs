/*
 * One clothing slot on the dye check page. It first hides every ability label. When both template
 * and owned data exist, it sets the part icon and name and writes up to four abilities, each as
 * its word and base plus bonus, into the labels in order.
 */
using UnityEngine;

public class DyeHouseCheckItem : Dye_DyeItem
{
    // Fields
    [SerializeField]
    private UILabel[] m_AbilityLabels;

    private void CloseLabel()
    {
        for (int i = 0; i < this.m_AbilityLabels.Length; i++)
        {
            this.m_AbilityLabels[i].gameObject.SetActive(false);
        }
    }

    public void Initial(S_Clothes_Tmp iTmp, S_ClothesData iClothesData)
    {
        this.CloseLabel();
        if (iTmp != null)
        {
            if (iClothesData != null)
            {
                S_GirlClothesType_Tmp tmp = GameDataDB.GirlClothesTypeDB.GetData(iTmp.GetGirlClothesTypeGUID());
                if (tmp == null)
                {
                    // A missing part template gives an empty sprite name instead of skipping the
                    // icon.
                    base.SetSprite(iTmp.IconAtlas, string.Empty);
                }
                else
                {
                    base.SetSprite(iTmp.IconAtlas, iTmp.IconPath + tmp.PositionIconName);
                }
                base.SetNameLabel(iTmp.Name);
                this.SetAbility(iClothesData, iTmp);
            }
        }
    }

    private void SetAbility(S_ClothesData iClothesData, S_Clothes_Tmp iTmp)
    {
        int iIndex = 0;
        // iIndex advances only for abilities that are shown, so labels fill without gaps. If slot
        // 1 is empty and slot 2 has base 10 and bonus 5, label 0 shows slot 2's word followed by
        // ": 15".
        this.SetAbilityValue(iTmp.AbilityType1, iTmp.AbilityValue1, iClothesData.iAddValue1, ref iIndex);
        this.SetAbilityValue(iTmp.AbilityType2, iTmp.AbilityValue2, iClothesData.iAddValue2, ref iIndex);
        this.SetAbilityValue(iTmp.AbilityType3, iTmp.AbilityValue3, iClothesData.iAddValue3, ref iIndex);
        this.SetAbilityValue(iTmp.AbilityType4, iTmp.AbilityValue4, iClothesData.iAddValue4, ref iIndex);
    }

    private void SetAbilityLabel(int iIndex, string iContent)
    {
        // Abilities beyond the number of labels are dropped.
        if (iIndex <= (this.m_AbilityLabels.Length - 1))
        {
            this.m_AbilityLabels[iIndex].gameObject.SetActive(true);
            this.m_AbilityLabels[iIndex].text = iContent;
        }
    }

    private void SetAbilityValue(ENUM_AbilityType ieType, int iOriginalValue, int iAddValue, ref int iIndex)
    {
        // Empty and Max types produce no label and do not use up an index.
        if ((ieType != ENUM_AbilityType.ENUM_AbilityType_Empty) && (ieType != ENUM_AbilityType.ENUM_AbilityType_Max))
        {
            string abilityWord = S_Ability.GetAbilityWord(ieType);
            int num = iOriginalValue + iAddValue;
            abilityWord = abilityWord + ": " + num.ToString();
            this.SetAbilityLabel(iIndex, abilityWord);
            iIndex++;
        }
    }
}
