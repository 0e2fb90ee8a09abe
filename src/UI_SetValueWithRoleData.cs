/*
 * Fills the role profile card with the name, body data, birthday, title, sex and constellation
 * icons, a level progress bar and the total of each ability. OnEnable calls SetRoleValue, which
 * reads everything from SWDApplication's role system each time the card is shown, so the card
 * reflects the current data. No reference is null-checked, so every public field must be assigned
 * and the role system must exist before the object is enabled.
 */
using UnityEngine;

public class UI_SetValueWithRoleData : MonoBehaviour {
    /// <summary>
    /// Assigned in the inspector; SetRoleValue writes each one on every enable.
    /// </summary>
    public UILabel artName;
    public UILabel artAge;
    public UILabel artHeight;
    public UILabel artWeight;
    public UILabel artBirthdayMonth;
    public UILabel artBirthdayDay;
    public UILabel artTitle;
    public UISprite artSex;
    public UISprite artConstellation;

    public UILabel artActing;
    public UILabel artSong;
    public UILabel artManners;
    public UILabel artEloquence;
    public UILabel artDynamic;
    public UILabel artWit;
    public UILabel artConfidence;
    public UILabel artPhysical;
    public UILabel artSexy;
    public UILabel artRebellion;
    public UILabel artAffinity;
    public UILabel artFashion;
    public UILabel artFame;
    public UILabel artViews;
    public UILabel artPressure;

    public UILabel artFatigue;

    /// <summary>
    /// Receives the current arts experience against the level table's Exp for the current role
    /// level.
    /// </summary>
    public UI_SetupProgressBar progressBar;


    /// <summary>
    /// Fetched again from SWDApplication on every SetRoleValue call.
    /// </summary>
    private RoleSystem roleSystem;

    // Use this for initialization
    void Start()
    {


    }

    /// <summary>
    /// Runs on every enable, including the first, so SWDApplication.instance must already exist
    /// when the card is activated.
    /// </summary>
    void OnEnable()
    {
        SetRoleValue();
    }

    private void SetRoleValue()
    {
        //取得角色系統
        roleSystem = SWDApplication.instance.roleSystem;

        // Age, birth month and birth day append localized suffix sentences looked up by id, while
        // height and weight use fixed " cm" and " kg".
        artName.text = roleSystem.GetRoleName();
        artAge.text = roleSystem.GetRoleAge().ToString() + SentenceManager.GetSystemSentence(36341);
        artHeight.text = roleSystem.GetRoleHeight().ToString() + " cm";
        artWeight.text = roleSystem.GetRoleWeight().ToString() + " kg";
        artBirthdayMonth.text = roleSystem.GetRoleBirthMonth().ToString() + SentenceManager.GetSystemSentence(36342);
        artBirthdayDay.text = roleSystem.GetRoleBirthDay().ToString() + SentenceManager.GetSystemSentence(36343);
        artTitle.text = roleSystem.GetRoleTitle().ToString();

        //設定等級條
        progressBar.SetProgressValue(roleSystem.GetRole_ArtsExp(), GameDataDB.RoleLevelDB.GetData(roleSystem.GetRole_Level()).Exp);

        // Only the two sex types change the icon; any other value keeps the sprite name already on
        // artSex.
        switch (roleSystem.GetRoleSexType()) {
            case ENUM_SexType.ENUM_SexType_Man:
                artSex.spriteName = "Title_Boy";
                break;
            case ENUM_SexType.ENUM_SexType_Woman:
                artSex.spriteName = "Title_Girl";
                break;

        }

        // Icons are numbered in zodiac order from Aries: Aries is 1, Taurus 2, and so on up to
        // Pisces 12. An unmatched value keeps the previous icon.
        switch (roleSystem.GetRoleConstellation()) {
            case ENUM_ConstellationType.ENUM_ConstellationType_Aquarius:            //水瓶座
                artConstellation.spriteName = "Title_Constellation_11";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Aries:               //牡羊座
                artConstellation.spriteName = "Title_Constellation_1";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Cancer:              //巨蟹座
                artConstellation.spriteName = "Title_Constellation_4";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Capricorn:           //魔羯座
                artConstellation.spriteName = "Title_Constellation_10";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Gemini:              //雙子座
                artConstellation.spriteName = "Title_Constellation_3";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Leo:                 //獅子座
                artConstellation.spriteName = "Title_Constellation_5";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Libra:               //天秤座
                artConstellation.spriteName = "Title_Constellation_7";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Pisces:              //雙魚座
                artConstellation.spriteName = "Title_Constellation_12";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Sagittarius:         //射手座
                artConstellation.spriteName = "Title_Constellation_9";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Scorpio:             //天蠍座
                artConstellation.spriteName = "Title_Constellation_8";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Taurus:              //金牛座
                artConstellation.spriteName = "Title_Constellation_2";
                break;

            case ENUM_ConstellationType.ENUM_ConstellationType_Virgo:               //處女座
                artConstellation.spriteName = "Title_Constellation_6";
                break;
        }

        // 重新適應黑轉角圖片大小
        artConstellation.width = artConstellation.GetAtlasSprite().width;
        // Width and height both come from the atlas entry of the sprite name set above, so the
        // icon shows at its native size. This must run after the switch.
        artConstellation.height = artConstellation.GetAtlasSprite().height;

        // Each ability label shows GetTotalAbility as plain text, with no color for capped values.
        artActing.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Acting).ToString();
        artSong.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Song).ToString();
        artManners.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Manners).ToString();
        artEloquence.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Eloquence).ToString();
        artDynamic.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Dynamic).ToString();
        artWit.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Wit).ToString();
        artConfidence.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Confidence).ToString();
        artPhysical.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Physical).ToString();
        artSexy.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Sexy).ToString();
        artRebellion.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Rebellion).ToString();
        artAffinity.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Affinity).ToString();
        artFashion.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Fashion).ToString();
        artFame.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Fame).ToString();
        artViews.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views).ToString();
        // Pressure is the only ability that gets a "%" suffix.
        artPressure.text = roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure).ToString() + "%"; ;


        // Fatigue shows only a fixed "%" and no value.
        artFatigue.text = "%";
    }
}
