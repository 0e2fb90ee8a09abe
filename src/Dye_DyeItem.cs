/*
 * Shows one item cell with an icon, a name and a count, and each setter skips a missing widget.
 * SetExplain attaches an ItemExplainButton on its first call and reuses it afterwards. A nonzero
 * GUID turns on the BoxCollider and passes the GUID and type to the button. GUID 0 turns off both
 * the collider and the button, so the cell cannot be tapped.
 */
using UnityEngine;

public class Dye_DyeItem : MonoBehaviour {

    [SerializeField]
    protected UISprite m_IconSprite;//icon
    [SerializeField]
    protected UILabel m_NameLabel;//道具名字
    [SerializeField]
    protected UILabel m_CountLabel;//數量
    protected int m_GUID;//彈跳用ID
    protected ENUM_DrawingBoxDataAwardType e_Type;//彈跳用Type    

    //設置顏料 prefab
    public void SetSprite(string iAtlasName, string iSprName)
    {
        if (m_IconSprite == null)
        {
            return;
        }
        m_IconSprite.atlas = ResourceManager.Instance.GetUI(iAtlasName);
        m_IconSprite.spriteName = iSprName;
    }
    //設置名字
    public void SetNameLabel(string iName)
    {
        if (m_NameLabel == null)
        {
            return;
        }
        m_NameLabel.text = iName;
    }
    //設置數量
    public void SetCount(string iCount)
    {
        if (m_CountLabel == null)
        {
            return;
        }
        m_CountLabel.text = iCount;
    }



    //追加說明介面
    private ItemExplainButton m_ExplainButton;//說明彈跳用button
    #region 說明彈跳用
    /// <summary>
    /// 設定說明彈跳用的Prefab
    /// </summary>
    /// <param name="iGUID">Item Prefab的GUID</param>
    /// <param name="iType">Item Prefab的類型</param>
    public virtual void SetExplain(int iGUID, ENUM_DrawingBoxDataAwardType iType)
    {
        //GUID不等於零才動作
        m_GUID = iGUID;
        e_Type = iType;
        // Added only once and then reused, so repeated calls do not stack components.
        if (m_ExplainButton == null)
        {
            m_ExplainButton = gameObject.AddComponent<ItemExplainButton>();
        }
        if (iGUID != 0)
        {
            SetCollider(true);
            m_ExplainButton.SetData(m_GUID, e_Type);
        }
        else
        {
            SetCollider(false);
            m_ExplainButton.enabled = false;
        }
    }
    #endregion
    private void SetCollider(bool iEnable)
    {
        // Does nothing when the object has no BoxCollider.
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = iEnable;
        }
    }
}
