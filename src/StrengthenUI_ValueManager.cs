/*
 * Fills an array of stat rows for one clothing item and forwards lock clicks from each row to the
 * strengthen system. SetValues loads the item's template from the clothes database by its ID. For
 * rows 0 to 3 it takes that slot's ability type, base value and added value. The row index is also
 * used as the lock-flag index. GetTitleSpriteName maps an ability type to the title sprite for the
 * row.
 */
using UnityEngine;

public class StrengthenUI_ValueManager : MonoBehaviour
{
	[SerializeField]	StrengthenUI_Value[]	values ;

    // Use this for initialization
    void Start ()
	{
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Each row's lock click is routed to OnClickLock, which passes the row's index and
                // lock state to the strengthen system.
                values[i].onClickLock += OnClickLock;
            }
        }
	}
	
    public void SetValues( S_ClothesData data, bool isCapped = false, bool isEffect = false )
    {
        if (values == null)
            return;

        for( int i = 0 ; i < values.Length ; i++ )
        {
            if( data == null )
            {
                // With no item, every row is cleared to an empty sprite, zero values and the
                // locked state.
                values[i].SetAllState(string.Empty, 0, 0, 0, true);
            }
            else
            {
                // 取得資料
                S_Clothes_Tmp cData = GameDataDB.ClothesDB.GetData(data.iDBFID);

                //取得元素類型
                string spriteName = string.Empty;

                // 取得基礎值與當前值              
                int basisVal = 0;
                int currVal = 0;

                // Only indices 0 to 3 have a case. A fifth or later row keeps an empty sprite and
                // zero base and current values, but still gets min, max and lock from the item.
                switch (i)
                {
                    case 0:
                        {
                            spriteName = GetTitleSpriteName(cData.AbilityType1);
                            basisVal = cData.AbilityValue1;
                            // Current value is base plus the added amount, e.g. base 20 and
                            // iAddValue1 5 show 25.
                            currVal = data.iAddValue1 + basisVal;
                        }
                        break;
                    case 1:
                        {
                            spriteName = GetTitleSpriteName(cData.AbilityType2);
                            basisVal = cData.AbilityValue2;
                            currVal = data.iAddValue2 + basisVal;
                        }
                        break;
                    case 2:
                        {
                            spriteName = GetTitleSpriteName(cData.AbilityType3);
                            basisVal = cData.AbilityValue3;
                            currVal = data.iAddValue3 + basisVal;
                        }
                        break;
                    case 3:
                        {
                            spriteName = GetTitleSpriteName(cData.AbilityType4);
                            basisVal = cData.AbilityValue4;
                            currVal = data.iAddValue4 + basisVal;
                        }
                        break;
                }

                // 取得最小最大值
                int minValue = basisVal + data.GetUpdateMinValue();

                int maxValue = basisVal + data.GetUpdateMaxValue();

                // The row index is cast straight to ENUM_UpgradeLockFlag, so the row order must
                // match that enum's order.
                bool isLock = data.GetUpgradeLockFlag((ENUM_UpgradeLockFlag)i);

                // 設定數值
                values[i].SetAllState( spriteName, currVal, minValue, maxValue, isLock, isCapped, isEffect);
            }
        }
    }

    string GetTitleSpriteName( ENUM_AbilityType type )
    {
        switch( type )
        {
            case ENUM_AbilityType.ENUM_AbilityType_Acting: return "ArtsState_00";
            case ENUM_AbilityType.ENUM_AbilityType_Song: return "ArtsState_01";
            case ENUM_AbilityType.ENUM_AbilityType_Manners: return "ArtsState_02";
            case ENUM_AbilityType.ENUM_AbilityType_Eloquence: return "ArtsState_03";
            case ENUM_AbilityType.ENUM_AbilityType_Dynamic: return "ArtsState_04";
            case ENUM_AbilityType.ENUM_AbilityType_Wit: return "ArtsState_05";
            case ENUM_AbilityType.ENUM_AbilityType_Confidence: return "ArtsState_06";
            case ENUM_AbilityType.ENUM_AbilityType_Physical: return "ArtsState_07";
            case ENUM_AbilityType.ENUM_AbilityType_Sexy: return "ArtsState_08";
            case ENUM_AbilityType.ENUM_AbilityType_Rebellion: return "ArtsState_09";
            case ENUM_AbilityType.ENUM_AbilityType_Affinity: return "ArtsState_10";
			case ENUM_AbilityType.ENUM_AbilityType_Fashion: return "ArtsState_11";
		}
        // Any ability type without a case yields an empty sprite name.
        return string.Empty;
    }

    void OnClickLock( int index, bool isLock )
    {
        SWDApplication.instance.strengthenSystem.OnCkickValueLock( index, isLock );
    }
}
