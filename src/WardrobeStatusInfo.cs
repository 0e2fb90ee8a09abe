/*
 * Shows, for each of twelve abilities, the value the player would have with the currently worn
 * items, next to a signed change against the role system's current total. Start registers this
 * component on the wardrobe system as m_StatusInfo and refreshes. OnEnable refreshes again, so the
 * panel recomputes each time it is shown. On first activation Unity calls OnEnable before Start,
 * so the first refresh runs twice. SetNewWearStatus has the wardrobe system recalculate
 * wearAbilityTemp first, then caches both systems for GetStandardAbility. OpenWardrobeByShop is a
 * separate entry point that leaves for the main scene.
 */
using UnityEngine;

public class WardrobeStatusInfo : MonoBehaviour
{
    [SerializeField] UILabel artActing;
    [SerializeField] UILabel artSong;
    [SerializeField] UILabel artManners;
    [SerializeField] UILabel artEloquence;
    [SerializeField] UILabel artDynamic;
    [SerializeField] UILabel artWit;
    [SerializeField] UILabel artConfidence;
    [SerializeField] UILabel artPhysical;
    [SerializeField] UILabel artSexy;
    [SerializeField] UILabel artRebellion;
    [SerializeField] UILabel artAffinity;
    [SerializeField] UILabel artFashion;

    [SerializeField] UILabel artActingCal;
    [SerializeField] UILabel artSongCal;
    [SerializeField] UILabel artMannersCal;
    [SerializeField] UILabel artEloquenceCal;
    [SerializeField] UILabel artDynamicCal;
    [SerializeField] UILabel artWitCal;
    [SerializeField] UILabel artConfidenceCal;
    [SerializeField] UILabel artPhysicalCal;
    [SerializeField] UILabel artSexyCal;
    [SerializeField] UILabel artRebellionCal;
    [SerializeField] UILabel artAffinityCal;
    [SerializeField] UILabel artFashionCal;

    private RoleSystem roleSystem;
    private WardrobeSystem wardrobeSystem;
    void Start()
    {
        SWDApplication.instance.wardrobeSystem.m_StatusInfo = this;
        SetNewWearStatus();
    }
    void OnEnable()
    {
        SetNewWearStatus();
    }
    // 計算衣裝數值
    public void SetNewWearStatus()
    {
        // The wardrobe system must recalculate wearAbilityTemp before any block below reads from
        // it, or the labels would show the previous outfit's bonuses.
        SWDApplication.instance.wardrobeSystem.CalculateWardrobeStatus();
        // These are cached in fields because GetStandardAbility reads roleSystem rather than
        // taking it as a parameter.
        roleSystem = SWDApplication.instance.roleSystem;
        wardrobeSystem = SWDApplication.instance.wardrobeSystem;
        // Both values are overwritten in each ability block, so nothing carries over from one
        // ability to the next.
        int artil = 0,difference = 0;
        if (roleSystem == null)
            return;
        if (wardrobeSystem == null)
            return;
        // Each ability block runs only when its main label is assigned, and the matching Cal label
        // is then written without its own check. A panel can therefore leave out whole abilities,
        // but each ability it shows needs both labels.
        if (artActing != null)
        {
            // Shown value is base plus suit bonus plus worn-item bonus. For example, with base 30,
            // suit 5 and worn 8 it shows 43. If GetTotalAbility returns 40, the difference is 3
            // and the Cal label gets "([009100]3↑[-])".
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Acting)
            + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Acting) ;
            artActing.text = artil.ToString();
            // A positive difference means the outfit being previewed raises the stat above the
            // current total, and a negative one means it lowers it.
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Acting);
            artActingCal.text = GetSubString(difference);
        }

        if (artSong != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Song)
            + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Song);
            artSong.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Song);
            artSongCal.text = GetSubString(difference);            
        }
        if (artManners != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Manners)
            + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Manners);
            artManners.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Manners);
            artMannersCal.text = GetSubString(difference);            
        }
        if (artEloquence != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Eloquence)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Eloquence);
            artEloquence.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Eloquence);
            artEloquenceCal.text = GetSubString(difference);            
        }
        if (artDynamic != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Dynamic)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Dynamic);
            artDynamic.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Dynamic);
            artDynamicCal.text = GetSubString(difference);            
        }
        if (artWit != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Wit)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Wit);
            artWit.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Wit);
            artWitCal.text = GetSubString(difference);            
        }
        if (artConfidence != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Confidence)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Confidence);
            artConfidence.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Confidence);
            artConfidenceCal.text = GetSubString(difference);            
        }
        if (artPhysical != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Physical)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Physical);
            artPhysical.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Physical);
            artPhysicalCal.text = GetSubString(difference);            
        }
        if (artSexy != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Sexy)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Sexy);
            artSexy.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Sexy);
            artSexyCal.text = GetSubString(difference);            
        }
        if (artRebellion != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Rebellion)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Rebellion);
            artRebellion.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Rebellion);
            artRebellionCal.text = GetSubString(difference);            
        }
        if (artAffinity != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Affinity)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Affinity);
            artAffinity.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Affinity);
            artAffinityCal.text = GetSubString(difference);            
        }
        if (artFashion != null)
        {
            artil = GetStandardAbility(ENUM_AbilityType.ENUM_AbilityType_Fashion)
             + SWDApplication.instance.wardrobeSystem.wearAbilityTemp.Get(ENUM_AbilityType.ENUM_AbilityType_Fashion);
            artFashion.text = artil.ToString();
            difference = artil - roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Fashion);
            artFashionCal.text = GetSubString(difference);
        }
    }
    /// <summary>
    /// 取得基礎值(主屬性+套裝加成)
    /// </summary> 
    private int GetStandardAbility(ENUM_AbilityType type)
    {
        // Suit bonus from the player's base role data plus the role system's GetAbility value,
        // without the worn-item bonus that SetNewWearStatus adds on top.
        return roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitAbility.Get(type) + roleSystem.GetAbility(type);
    }
    /// <summary>
    /// 取得數值差異名稱
    /// </summary> 
    public string GetSubString(int subInt)
    {
        // Zero returns this empty string, so the Cal label goes blank when the outfit does not
        // change a stat.
        string resultSub = string.Empty;
        if (subInt == 0)
        { return resultSub; }
        else if (subInt > 0)
        {
            // Mathf.Abs drops the sign, so direction is carried only by the arrow and the colour
            // tag. For example, 5 gives "([009100]5↑[-])" and -4 gives "([FF2D2D]4↓[-])".
            resultSub = "([009100]" + Mathf.Abs(subInt) + "↑[-])";
        }
        else if(subInt < 0)
        {
            resultSub = "([FF2D2D]" + Mathf.Abs(subInt) + "↓[-])";
        }
        return resultSub;
    }
    //商店直接連到衣櫃
    public void OpenWardrobeByShop()
    {
        // The flag is set and the default wear data reset before LoadLevelWithDelay begins loading
        // "Star_Main".
        SWDApplication.instance.wardrobeSystem.OpenWardrobeByShop = true;
        SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
        SWDApplication.instance.LoadLevelWithDelay("Star_Main");
    }
}
