/// <summary>
/// Groups one artist's profile values with four nested value tables: abilities, gifts and two
/// S_Savvy tables. The constructor must create the nested objects before calling Init, because Init
/// resets them through their own Init methods instead of reallocating them. This also keeps any
/// references to them held elsewhere valid.
/// </summary>
public class S_ArtistData
{
    public ENUM_ArtsLocationType emArtsLocation;    //歌手地点
    public int iArtsExp;                            //歌手经验
    public ENUM_ArtsStatusType emStatus;            //歌手状态
    public int iAge;                                //年龄
    public int iBirthdayM;                          //生日M
    public int iBirthdayD;                          //生日D
    public ENUM_ConstellationType emConstellationType;  //星座
    public ENUM_SexType emSex;                      //性别
    public int iHeight;                             //身高
    public int iweight;                             //体重
    public int iBrokerage;                          //经纪公司   
    public S_Ability sAbility;
    public S_Gifts sGifts;
    public S_Savvy sExp;  //娱乐圈经验
    public S_Savvy sSavvy;  //知名度

    public S_ArtistData()
    {
        sAbility = new S_Ability();
        sGifts = new S_Gifts();
        sExp = new S_Savvy();
        sSavvy = new S_Savvy();
        Init();
    }

    public void Init()
    {
        emArtsLocation = ENUM_ArtsLocationType.ENUM_ArtsLocationType_0;
        iArtsExp = 0;
        // After a reset, status, constellation and sex hold these specific members, so a reset
        // record cannot be told apart from a real Healthy, Aquarius or female artist by these
        // fields alone.
        emStatus = ENUM_ArtsStatusType.ENUM_ArtsStatusType_Healthy;
        iAge = 0;
        iBirthdayM = 0;
        iBirthdayD = 0;
        emConstellationType = ENUM_ConstellationType.ENUM_ConstellationType_Aquarius;
        emSex = ENUM_SexType.ENUM_SexType_Woman;
        iHeight = 0;
        iweight = 0;
        iBrokerage = 0;
        sAbility.Init();
        sGifts.Init();
        sExp.Init();
        sSavvy.Init();
    }
}
