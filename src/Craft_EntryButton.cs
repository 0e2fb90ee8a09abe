using UnityEngine;

/// <summary>
/// TW:fix for crafting button auto fade function can disable the status switch.
/// </summary>
public class Craft_EntryButton : MonoBehaviour {
    [SerializeField]
    GameObject[] m_DisableGOs = null;

    void OnEnable()
    {
    }

    /// <summary>
    /// [設計部]按下製作時，需要隱藏小按鈕
    /// </summary>
    public void OnClickEntryButton()
    {
        //隱藏物件
        GOSwitch(false);
        //開啟製作系統
        SWDApplication.instance.craftSystem.OpenSystem(this);

        //觸發朝選
        if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(616))
            JsonSlot_Event.TriggerEventFlag(616, 0);
    }

    /// <summary>
    /// 關閉/開啟隱藏物件們(現在只有防疫系統的物件)
    /// </summary>
    /// <param name="active"></param>
    private void GOSwitch(bool active)
    {
        // Null entries are skipped, so the array may contain empty slots.
        if (m_DisableGOs == null) {
            return;
        }
        for (int i = 0; i < m_DisableGOs.Length; i++)
        {
            if(m_DisableGOs[i] != null)
                m_DisableGOs[i].SetActive(active);
        }
    }

    /// <summary>
    /// 從製作系統結束回到首頁
    /// </summary>
    public void ResetMainButton()
    {
        //恢復物件開啟
        GOSwitch(true);
    }
}
