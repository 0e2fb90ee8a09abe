/*
 * Opens a store exchange window for the current drawing box. Every frame it looks up the current
 * drawing-box template and caches its goods-store GUID. A click resets and shows the trade root,
 * swaps which objects are visible, and asks the shop panel to list that store's goods. Start
 * copies a reference sprite's atlas and name onto the trade icon.
 */
using UnityEngine;

public class DrawingBox_Trade : MonoBehaviour
{
    [SerializeField]
    private GameObject shopPanel = null;

    [SerializeField]
    private GameObject drawingBoxTradeRoot = null;

    [SerializeField]
    private GameObject[] enableObject = null;

    [SerializeField]
    private GameObject[] disableObject = null;

    [SerializeField]
    private int drawingBoxGUID;

    [SerializeField]
    private int storeGUID;

    // 交易icon
    [SerializeField]
    private UISprite tradeItemIcon = null;

    [SerializeField]
    private UISprite appItemIcon = null;

    private void Start()
    {
        ChangeTradeIcon();
    }

    private void Update()
    {
        S_DrawingBox_Tmp drawingBoxTemp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        // Refreshed each frame, so storeGUID tracks whichever box is current at the moment of the
        // click.
        drawingBoxGUID = drawingBoxTemp.GUID;

        //取得sotreGUID
        S_DrawingBox_Tmp sDrawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawingBoxGUID);
        storeGUID = sDrawingBoxTmp.GoodsStoreGUID;
    }

    //開啟兌換視窗
    private void OnClick()
    {
        drawingBoxTradeRoot.transform.localPosition = new Vector3(0F, 0F, 0F);
        drawingBoxTradeRoot.transform.localScale = Vector3.one;
        drawingBoxTradeRoot.SetActive(true);

        // Disabling runs before enabling, so an object listed in both arrays ends up active.
        for (int j = 0; j < disableObject.Length; j++)
        {
            disableObject[j].SetActive(false);
        }

        for (int i = 0; i < enableObject.Length; i++)
        {
            enableObject[i].SetActive(true);
        }

        // If shopPanel has no ShoppingMallManager, the window opens but no goods are listed.
        ShoppingMallManager itShop = shopPanel.GetComponent<ShoppingMallManager>();
        if (itShop != null)
            itShop.CreateGoodsItemList(storeGUID);
    }

    /// <summary>
    /// 交換icon對應
    /// </summary>
    public void ChangeTradeIcon()
    {
        if (tradeItemIcon != null)
        {
            tradeItemIcon.atlas = appItemIcon.atlas;
            tradeItemIcon.spriteName = appItemIcon.spriteName;
        }
    }
}
