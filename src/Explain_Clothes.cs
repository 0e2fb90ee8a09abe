/*
 * Fills a clothes explain panel from the clothes template for a GUID. Each of the four ability
 * rows gets its ability word and value through SetAttributes, and the panel activates itself only
 * once the template is found.
 */
using UnityEngine;

public class Explain_Clothes : IExplain
{
    [SerializeField]
    UILabel m_UISprAttStr_1;
    [SerializeField]
    UILabel m_UISprAttStr_2;
    [SerializeField]
    UILabel m_UISprAttStr_3;
    [SerializeField]
    UILabel m_UISprAttStr_4;

    [SerializeField]
    UILabel m_UISprAttribute_1;
    [SerializeField]
    UILabel m_UISprAttribute_2;
    [SerializeField]
    UILabel m_UISprAttribute_3;
    [SerializeField]
    UILabel m_UISprAttribute_4;

    public override void OpenUI(int GUID)
    {
        // A missing template returns early and leaves the panel inactive and its labels untouched.
        S_Clothes_Tmp data = GameDataDB.ClothesDB.GetData(GUID);
        if (data == null)
        {
            return;
        }

        //設置屬性
        SetAttributes(m_UISprAttStr_1, m_UISprAttribute_1, S_Ability.GetAbilityWord(data.AbilityType1), data.AbilityValue1);
        SetAttributes(m_UISprAttStr_2, m_UISprAttribute_2, S_Ability.GetAbilityWord(data.AbilityType2), data.AbilityValue2);
        SetAttributes(m_UISprAttStr_3, m_UISprAttribute_3, S_Ability.GetAbilityWord(data.AbilityType3), data.AbilityValue3);
        SetAttributes(m_UISprAttStr_4, m_UISprAttribute_4, S_Ability.GetAbilityWord(data.AbilityType4), data.AbilityValue4);

        //啟用自身
        gameObject.SetActive(true);
    }

    void SetAttributes(UILabel uiLabStr, UILabel uiLabValue, string str, int value)
    {
        // Without both label references the row is left as it was, after a warning.
        if (uiLabStr == null || uiLabValue == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置屬性顯示失敗，介面未設置參照!");
            return;
        }

        // A row is blanked when the ability has no word or its value is zero, so unused slots show
        // nothing. Otherwise a value of 15 is shown as "+15".
        if (string.IsNullOrEmpty(str) || value == 0)
        {
            uiLabStr.text = string.Empty;
            uiLabValue.text = string.Empty;
            return;
        }

        uiLabStr.text = str;
        uiLabValue.text = "+" + value.ToString();
    }
}
