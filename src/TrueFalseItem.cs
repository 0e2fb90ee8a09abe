/*
 * Shows a yes/no dialog about an item. A static OpenUI loads the TrueFalseItem prefab, clones it,
 * keeps its component in the static instance and calls the matching Open. Open sets the text and
 * item display and fades the dialog in. OnClickYes or OnClickNo fades it out, and the fade's
 * callback passes the answer to the stored handler before destroying the dialog.
 */
using UnityEngine;

public class TrueFalseItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_UILabText;                // 文字顯示
    [SerializeField]
    UISprite m_SprIcon;                 // 物品圖示
    [SerializeField]
    Store_ItemButtonEvent itemInfo;     // 物品Tip
    [SerializeField]
    UILabel itemName;                   // 物品名稱
    [SerializeField]
    UILabel itemDescription;            // 物品說明
    [SerializeField]
    UILabel m_MaxCountLabel;            // 最大持有數顯示

    OnFinishedHandler m_OnFinished;
    public delegate void OnFinishedHandler(bool reply);

    public static TrueFalseItem instance;

    /// <summary>
    /// 開啟
    /// </summary>
    public static void OpenUI(string text, int itemID, OnFinishedHandler onFinished)
    {
        // Only one dialog exists at a time. This returns while instance refers to a live dialog,
        // and Unity's overloaded null check treats it as null once its object is destroyed, which
        // lets the next call open a new one.
        if (instance != null)
            return;

        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("TrueFalseItem");
        if(prefab == null)
        {
            Debug.LogWarning("Warning:開啟是非題介面失敗，找不到介面預製物！");
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        instance = go.GetComponent<TrueFalseItem>();
        // A clone without the component is destroyed and instance is left null, so a later call
        // can try again.
        if (instance == null)
        {
            Destroy(go);
            Debug.LogWarning("Warning:開啟是非題介面失敗，找不到類別實例！");
            return;
        }
        instance.Open(text, itemID, onFinished);
    }
    void Open(string text, int itemID, OnFinishedHandler onFinished)
    {
        m_OnFinished = onFinished;

        SetText(text);
        SetItem(itemID);

        UIFade.FadeInFadeOut(instance.gameObject, null, null, null, true);
    }

    /// <summary>
    /// 開啟 (限時商店有數量限制的狀況)
    /// </summary>
    /// <param name="text">是非題敘述</param>
    /// <param name="countText">數量限制敘述</param>
    /// <param name="storeData">限時商店管理產生的資料內容</param>
    /// <param name="itemIndex">選到項目的index</param>
    public static void OpenUI(string text, string countText, S_LimtedStore_Tmp.LimtedStore storeData, int itemIndex, OnFinishedHandler onFinished)
    {
        if (instance != null) return;

        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("TrueFalseItem");
        if (prefab == null)
        {
            Debug.LogWarning("Warning:開啟是非題介面失敗，找不到介面預製物！");
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        instance = go.GetComponent<TrueFalseItem>();
        if (instance == null)
        {
            Destroy(go);
            Debug.LogWarning("Warning:開啟是非題介面失敗，找不到類別實例！");
            return;
        }
        instance.Open(text, countText, storeData, itemIndex, onFinished);
    }
    void Open(string text, string countText, S_LimtedStore_Tmp.LimtedStore storeData, int itemIndex, OnFinishedHandler onFinished)
    {
        m_OnFinished = onFinished;

        SetText(text);
        SetItem(storeData, itemIndex);

        //設定Label
        if (m_MaxCountLabel != null)
        {
            if (!string.IsNullOrEmpty(countText))
            {
                m_MaxCountLabel.gameObject.SetActive(true);
                m_MaxCountLabel.text = countText;
            }
            else
                m_MaxCountLabel.gameObject.SetActive(false);
        }

        UIFade.FadeInFadeOut(instance.gameObject, null, null, null, true);
    }

    void SetText(string text)
    {
        if (m_UILabText != null)
            m_UILabText.text = text;
    }

    /// <summary>
    /// 讓介面按鈕製作一般物品
    /// </summary>
    /// <param name="itemID"></param>
    void SetItem(int itemID)
    {
        // itemInfo is initialised first, and then the name and description labels are read back
        // from it, so both follow whatever item it resolved. itemInfo, itemName and
        // itemDescription must all be assigned.
        itemInfo.InitialButton(itemID);
        itemName.text = itemInfo.GetItemName();
        itemDescription.text = itemInfo.GetItemDescription();
    }

    /// <summary>
    /// 讓介面按鈕製作限時商店物品
    /// </summary>
    void SetItem(S_LimtedStore_Tmp.LimtedStore storeData, int itemIndex)
    {
        itemInfo.InitialLimitedStoreButton(storeData, itemIndex);
        itemName.text = itemInfo.GetItemName();
        itemDescription.text = itemInfo.GetItemDescription();

    }

    /// <summary>
    /// 點擊確認
    /// </summary>
    public void OnClickYes()
    {
        OnDecide(true);
    }

    /// <summary>
    /// 點擊取消
    /// </summary>
    public void OnClickNo()
    {
        OnDecide(false);
    }

    void OnDecide(bool select)
    {
        // The answer travels through the fade as its object argument and comes back to
        // OnUIFadeOut, which casts it back to bool.
        UIFade.FadeOutFadeIn(instance.gameObject, null, OnUIFadeOut, select, 0, true);
    }

    void OnUIFadeOut(object obj)
    {
        if (m_OnFinished != null)
            m_OnFinished((bool)obj);
        // The handler runs before the dialog is destroyed, so it can still read the dialog during
        // the callback.
        Object.Destroy(instance.gameObject);
    }

    /// <summary>
    /// 更換是非題回覆後要做的行為
    /// </summary>
    /// <param name="onFinished">程式方法變數名稱</param>
    public void ChangeFinishHandler(OnFinishedHandler onFinished)
    {
        // Swapping the handler while the dialog is open changes who receives the answer; a null
        // handler means the answer is dropped.
        m_OnFinished = onFinished;
    }
}
