/*
 * One selectable clothes box. It holds the owned clothes data and grid index set by the box
 * manager, and shows the icon, quality badge, power and focus frame. It raises onClickBox when
 * clicked, and uiSprName and uiAtlas read back the icon sprite's current values.
 */
using UnityEngine;

public class StrengthenUI_ClotgesBox : MonoBehaviour
{
    #region [Public 屬性]
    public S_ClothesData sClothesData { get; set; }
    public int index { get; set; }
    /// <summary>
    /// Empty string when no icon sprite is assigned; uiAtlas returns null in the same case.
    /// </summary>
    public string uiSprName
    {
        get
        {
            if (uiSprItem == null)
            {
                return string.Empty;
            }
            return uiSprItem.spriteName;
        }
    }
    public UIAtlas uiAtlas
    {
        get
        {
            if (uiSprItem == null)
            {
                return null;
            }
            return uiSprItem.atlas;
        }
    }
    #endregion

    [SerializeField]
    private UISprite uiSprItem;
    [SerializeField]
    private GameObject focusGO;
    [SerializeField]
    private UILabel uiLabPower;
    [SerializeField]
    private GameObject powerSymbol;
    [SerializeField]
    private UISprite uiSprStages;

    public delegate void OnClickClothesBox(StrengthenUI_ClotgesBox clothesBox);
    /// <summary>
    /// The box manager subscribes when it creates the box, and every CreateBoxs call builds fresh
    /// instances.
    /// </summary>
    public event OnClickClothesBox onClickBox;

    public void SetItemSprite(UIAtlas uiAtl, string sprName)
    {
        if (uiSprItem != null)
        {
            uiSprItem.atlas = uiAtl;
            uiSprItem.spriteName = sprName;
        }
    }

    public void SetFocus(bool isFocus)
    {
        if (focusGO != null)
        {
            focusGO.SetActive(isFocus);
        }
    }
    
    public void SetStages(ENUM_QualityType quality, bool sw = true)
    {
        if (uiSprStages == null)
        {
            return;
        }

        // Maps each quality tier to a badge sprite name, and Max clears the name; a value not
        // listed leaves the previous sprite in place.
        switch (quality)
        {
            case ENUM_QualityType.ENUM_QualityType_0:
                uiSprStages.spriteName = "N"; break;
            case ENUM_QualityType.ENUM_QualityType_1:
                uiSprStages.spriteName = "N+"; break;
            case ENUM_QualityType.ENUM_QualityType_2:
                uiSprStages.spriteName = "S"; break;
            case ENUM_QualityType.ENUM_QualityType_3:
                uiSprStages.spriteName = "S+"; break;
            case ENUM_QualityType.ENUM_QualityType_4:
                uiSprStages.spriteName = "SS"; break;
            case ENUM_QualityType.ENUM_QualityType_Max:
                uiSprStages.spriteName = string.Empty; break;
        }

        // The badge is shown or hidden by sw, even when its name was just cleared.
        uiSprStages.gameObject.SetActive(sw);
    }

    public void SetPower(int power, bool sw = true)
    {
        if (uiLabPower != null)
        {
            uiLabPower.text = power.ToString();
            // The text is updated even when sw hides the label.
            uiLabPower.gameObject.SetActive(sw);
        }

        if (powerSymbol != null)
        {
            powerSymbol.SetActive(sw);
        }
    }

    //內鍵的指令碼 - 不要刪除
    void OnClick()
    {
        if (onClickBox != null)
        {
            onClickBox(this);
        }
    }
}
