/*
 * Runs the popup where the player picks one material from a scroll list for a dye-make slot.
 * OpenUI fills the list, shows the cost count, stores the confirm and fade-in callbacks and fades
 * the popup in. m_IsBtnLock stays set while a fade runs, so repeated opens, closes or confirms are
 * ignored during it. Selecting a list entry stores it and shows its icon, name and note, enabling
 * confirm only when both texts are present. OnClickCheck passes the stored choice to the confirm
 * callback and fades the popup out, deactivating it when the fade ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dye_DyeMakeMaterialPage : MonoBehaviour
{
    [SerializeField]
    private UI_ScrollViewMultiple m_ScrollView;

    [SerializeField]
    private GameObject m_FadeObject;

    [SerializeField]
    private UILabel m_CostCountLebel;

    [SerializeField]
    private UILabel m_ItemNoteLabel;

    [SerializeField]
    private UILabel m_ItemNameLabel;

    [SerializeField]
    private GameObject m_ConfirmButton;

    [SerializeField]
    private UISprite m_SelectIcon;

    private bool m_IsBtnLock;

    private DyeSystem.DyeMackMaterialData m_Data;

    private System.Action<DyeSystem.DyeMackMaterialData> m_OnClickCheckCallback;

    private System.Action m_Callback;

    public void OpenUI(List<DyeSystem.DyeMackMaterialData> iDatas, int iCount,System.Action<DyeSystem.DyeMackMaterialData> iOnClickCheck, System.Action iCallback)
    {
        // Callbacks are replaced only when a new one is given, so a null argument keeps the
        // earlier callback.
        if (iCallback != null)
        {
            m_Callback = iCallback;
        }

        // Opening during a fade calls FadeInFinish at once, which unlocks the popup and runs the
        // callback without rebuilding the list.
        if (m_IsBtnLock)
        {
            FadeInFinish(null);
            return;
        }
        m_IsBtnLock = true;
        // Clears the previous choice and disables confirm until an entry is selected.
        m_Data = null;
        m_ConfirmButton.GetComponent<BoxCollider>().enabled = false;

        if (m_CostCountLebel != null)
        {
            m_CostCountLebel.text = string.Format(SentenceManager.GetSystemSentence(37059), iCount.ToString());
        }
        gameObject.SetActive(true);
        m_ScrollView.Initial<DyeSystem.DyeMackMaterialData>(iDatas,SelectItem,true);

        if (iOnClickCheck != null)
        {
            m_OnClickCheckCallback = iOnClickCheck;
        }

        UIFade.FadeInFadeOut(m_FadeObject, null, FadeInFinish, null, true);
    }

    private void FadeInFinish(object iobj)
    {
        m_IsBtnLock = false;

        if (m_Callback != null)
        {
            m_Callback();
        }
    }

    private void SelectItem(IScrollViewElement iElement)
    {
        if (iElement != null)
        {
            //設置選取後的資訊
            DyeSystem.DyeMackMaterialData tmp = iElement.GetData() as DyeSystem.DyeMackMaterialData;
            
            // Stored even when null, so OnClickCheck then does nothing.
            m_Data = tmp;

            if (tmp == null)
            {
                SetSelectIteomIcon(string.Empty, string.Empty);
                m_ItemNoteLabel.text = string.Empty;
                m_ItemNameLabel.text = string.Empty;
                m_ConfirmButton.GetComponent<BoxCollider>().enabled = false;
                return;
            }

            SetSelectIteomIcon(tmp.AtlasName, tmp.SprName);

            S_Item_Tmp tmpItem = GameDataDB.ItemDB.GetData(tmp.GUID);
            if (tmpItem == null)
            {
                // A missing item template leaves both texts empty, which disables the confirm
                // collider even though m_Data is set.
                SetSelectItemInfo(null, null);
            }
            else
            {
                SetSelectItemInfo(tmpItem.Note, tmpItem.Name);
            }
        }
    }

    private void SetSelectIteomIcon(string iAtlasName, string iSpriteName)
    {
        if (m_SelectIcon != null)
        {
            m_SelectIcon.atlas = ResourceManager.Instance.GetUI(iAtlasName);
            m_SelectIcon.spriteName = iSpriteName;
        }
    }

    private void SetSelectItemInfo(string iNote, string iName)
    {
        if (string.IsNullOrEmpty(iNote) || string.IsNullOrEmpty(iName))
        {
            m_ItemNameLabel.text = string.Empty;
            m_ItemNoteLabel.text = string.Empty;
            m_ConfirmButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_ItemNameLabel.text = iName;
            m_ItemNoteLabel.text = iNote;
            m_ConfirmButton.GetComponent<BoxCollider>().enabled = true;
        }
        
    }

    public void OnClose()
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        UIFade.FadeInFadeOut(null, m_FadeObject, FadeOutFinish, null, true);
    }

    public void OnClickCheck()
    {
        if (m_Data == null)
        {
            return;
        }

        if (m_IsBtnLock)
        {
            return;
        }

        // The choice is handed over before the close fade starts. Without a callback, the popup
        // stays open.
        if (m_OnClickCheckCallback != null)
        {
            m_OnClickCheckCallback(m_Data);
            OnClose();
        }
    }

    private void FadeOutFinish(object iObj)
    {
        m_IsBtnLock = false;
        // Unlocks the popup and hides it only once the fade-out has ended.
        gameObject.SetActive(false);
    }
}
