/*
 * One item box in a fitting list: its owner sets the picture, level requirement, cost icon, price,
 * buy button and equipped tick, and a click passes the whole box to onClickBox.
 */
using UnityEngine;

public class Masters_FittingBox : MonoBehaviour
{
    public int guid { get; set; }

    public int storeGuid { get; set; }

    [SerializeField]
    UISprite uiSprItem;

    [SerializeField]
    UISprite uiSprSpendICON;

    [SerializeField]
    UILabel uiLabPrice;

    [SerializeField]
    GameObject buyButtonGO;

    [SerializeField]
    GameObject equipTickGO;

    [SerializeField]
    GameObject levelNotEnough;

    [SerializeField]
    UILabel needLevelLab;

    public delegate void OnClickClothesBoxHandler(Masters_FittingBox clothesBox);

    public OnClickClothesBoxHandler onClickBox;

    public void SetItem(UIAtlas uiAt, string sprName)
    {
        if (uiSprItem != null)
        {
            if (uiAt != null)
            {
                uiSprItem.atlas = uiAt;
            }
            uiSprItem.spriteName = sprName;
        }
    }

    public void SetLevel(int needLevel)
    {
        if (levelNotEnough != null)
        {
            // The warning shows only when the role's level is below needLevel, with the
            // requirement appended to system sentence 152; at an equal level it is hidden.
            if (SWDApplication.instance.roleSystem.GetRole_Level() < needLevel)
            {
                levelNotEnough.SetActive(true);
                needLevelLab.text = SentenceManager.GetSystemSentence(152) + needLevel.ToString();
            }
            else
            {
                levelNotEnough.SetActive(false);
            }
        }
    }

    public void SetSpendICON(string sprName)
    {
        if (uiSprSpendICON == null)
        {
            return;
        }

        // A null or empty name hides the cost icon; any other name shows it again before setting
        // the sprite.
        if (string.IsNullOrEmpty(sprName))
        {
            uiSprSpendICON.gameObject.SetActive(false);
            return;
        }
        else
        {
            uiSprSpendICON.gameObject.SetActive(true);
        }

        if (uiSprSpendICON != null)
        {
            uiSprSpendICON.spriteName = sprName;
        }
    }

    public void SetPrice(int price)
    {
        if (uiLabPrice == null)
        {
            return;
        }

        // -1 means no price: SetPrice(-1) clears the label while SetPrice(0) shows "0".
        if (price == -1)
        {
            uiLabPrice.text = string.Empty;
            return;
        }

        uiLabPrice.text = price.ToString();
    }

    public void ButtonSwitch(bool sw)
    {
        if (buyButtonGO != null)
        {
            buyButtonGO.SetActive(sw);
        }
    }

    public void SetTickSwitch(bool sw)
    {
        if (equipTickGO != null)
        {
            equipTickGO.SetActive(sw);
        }
    }

    void OnClick()
    {
        if (onClickBox != null)
        {
            // Passes the box itself rather than a guid, so the handler can read both guid and
            // storeGuid.
            onClickBox(this);
        }
    }
}
