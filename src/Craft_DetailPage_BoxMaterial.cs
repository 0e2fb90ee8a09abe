/*
 * Shows one material slot on the detail page: a consumable tip, an icon, and the held count
 * against the needed count, with empty or filled backgrounds. The held part takes the shortage
 * colour when it is below the need.
 */
using UnityEngine;

public class Craft_DetailPage_BoxMaterial : Craft_DetailPage_BoxBase {

    /// <summary>
    /// 不足顏色
    /// </summary>
    [SerializeField]
    Color m_ShortageColor = Color.white;

    /// <summary>
    /// 正常顏色
    /// </summary>
    [SerializeField]
    Color m_NormalColor = Color.white;

    /// <summary>
    /// 空表現介面物件組
    /// </summary>
    [SerializeField]
    GameObject[] m_NullGOs = null;

    /// <summary>
    /// 消耗道具注意文字介面物件
    /// </summary>
    [SerializeField]
    GameObject m_DisposablesTipGO = null;

    /// <summary>
    /// 設置固定顯示資訊
    /// </summary>
    /// <param name="groupHandler"></param>
    protected override void SetFixedUI(IGroupHandler groupHandler) {
        //設置是否為消耗道具
        if (m_DisposablesTipGO != null) {
            // Set before the base call, which may Clear the box if the handler fails to set the
            // icon.
            m_DisposablesTipGO.SetActive(groupHandler.IsConsumable(awardType, GUID, boxType));
        }
        base.SetFixedUI(groupHandler);
    }

    /// <summary>
    /// 設置數量
    /// </summary>
    /// <param name="count"></param>
    protected override void SetCountUI(int count, int amount, IGroupHandler groupHandler) {
        int needCount = 0;
        if (groupHandler != null) {
            // The handler gets whether this box is Consumable, together with the per-unit count
            // and the craft amount.
            needCount = groupHandler.GetNeedCount(boxType == ENUM_Type.Consumable, count, amount);
        }
        int holdCount = groupHandler.GetHoldCount(awardType,GUID);
        // For example, holding 3 with 5 needed gives a shortage-coloured 3 followed by a
        // normal-coloured /5. Each colour segment is closed with [-].
        Color col = holdCount >= needCount ? m_NormalColor : m_ShortageColor;
        string text =string.Concat(new object[] { SWDApplication.ConvertColorToHexCode(col),holdCount,"[-]",SWDApplication.ConvertColorToHexCode(m_NormalColor),"/",needCount,"[-]" });
        SetCount(text);
        BGGOSwitch(true);
    }

    public override void Clear() {
        SetICON(null, string.Empty);
        SetCount(string.Empty);
        BGGOSwitch(false);
    }

    /// <summary>
    /// 設置背景底圖開關
    /// </summary>
    /// <param name="active"></param>
    void BGGOSwitch(bool active) {
        if (m_NullGOs == null || m_NullGOs.Length < 2) {
            return;
        }
        // Index 0 is shown when the slot is empty and index 1 when it is filled.
        m_NullGOs[0].SetActive(!active);
        m_NullGOs[1].SetActive(active);
    }
}
