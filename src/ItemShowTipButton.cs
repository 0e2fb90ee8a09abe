/*
 * Shows an item tip while its object is pressed and removes it on release. It takes the item GUID
 * from the ItemShowTipReceiver on the same object.
 */
using UnityEngine;
/// <summary>
/// Item標籤的按鈕，放到需要Item標籤的按鈕物件上
/// 使用前先確定有 ItemShowTipButton及ItemShowTipReceiver腳本
/// 可以使用ItemShowTip.SetItemShowTipComponent
/// </summary>
public class ItemShowTipButton : MonoBehaviour
{
    /// <summary>
    /// Static, so one tracked tip is shared by every button rather than held per button.
    /// </summary>
    private static ItemShowTip tipObject = null;

    /// <summary>
    /// Offset of the tip in the pressed object's local space, applied after parenting.
    /// </summary>
    public Vector2 tipPosition = new Vector2(20, 20);

    void OnPress(bool isPress)
    {
        //按按鈕
        if (isPress)
        {
            // While a tip is tracked, a press adds nothing; a new tip is made only when the static
            // field is empty.
            ItemShowTipReceiver receiver = GetComponent<ItemShowTipReceiver>();
            //確認物件存在
            if (receiver == null)
            {
                return;
            }

            //如果我存在
            if (tipObject != null)
            {
                //如果代碼是同個東西
                if (tipObject.itemGUID == receiver.itemGUID)
                {
                    return;
                }
            }
            //否則創造一個
            else
            {
                //從memoryCache抓出來
                GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("ItemShowTip");

                // The prefab is fetched by name from the resource manager, and a missing prefab
                // makes the press do nothing.
                if (prefab != null)
                {
                    // Parenting to the pressed object makes the tip follow it. The scale is reset
                    // to one after parenting so the tip keeps its own size under the new parent.
                    GameObject obj = Instantiate(prefab) as GameObject;
                    //設定該物件的父物件是自己
                    obj.transform.parent = gameObject.transform;
                    //設定該物件名稱
                    obj.name = "ItemShowTip";
                    //設定其一致初始縮放
                    obj.transform.localScale = Vector3.one;
                    //設定位置
                    obj.transform.localPosition = new Vector3(tipPosition.x, tipPosition.y);

                    //把腳本抓出來
                    tipObject = obj.GetComponent<ItemShowTip>();
                    //如果腳本不存在
                    if (tipObject == null)
                    {
                        // A prefab without ItemShowTip is discarded, and the static field stays
                        // null for the next press.
                        Destroy(obj);
                        return;
                    }
                    tipObject.SetupItemInfo(receiver.itemGUID);
                }
            }

        }
        //鬆開按鈕
        else
        {
            //如果物件存在
            if (tipObject != null)
            {
                // 把腳本和物件給刪了丟
                Destroy(tipObject.gameObject);
                // Clearing the field lets the next press create a fresh tip.
                tipObject = null;
            }
        }
    }
}
