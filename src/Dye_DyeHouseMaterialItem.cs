/*
 * A dye-house material slot that shows a blank background instead of its icon when it is given
 * GUID 0.
 */
using UnityEngine;

//染色櫥窗-製作介面中只有顯示名稱和icon, 後面count另外做
public class Dye_DyeHouseMaterialItem : Dye_DyeItem
{
    [SerializeField]
    private GameObject m_NullBG;

    public override void SetExplain(int iGUID, ENUM_DrawingBoxDataAwardType iType)
    {
        //染色櫥窗的先拿掉工坊原料
        if (iGUID == 0)
        {
            // GUID 0 marks an empty slot: the icon is hidden, m_NullBG is shown, and the base
            // explain is still set with 0.
            m_IconSprite.gameObject.SetActive(false);
            m_NullBG.SetActive(true);
            base.SetExplain(0, iType);
        }
        else
        {
            m_IconSprite.gameObject.SetActive(true);
            m_NullBG.SetActive(false);
            base.SetExplain(iGUID, iType);
        }
    }
}
