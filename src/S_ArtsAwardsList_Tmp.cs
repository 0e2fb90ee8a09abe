// 艺美颁奖名单
public class S_ArtsAwardsList_Tmp : I_BaseDBF
{
    #region 表头


    public int GUID;              // 唯一流水号

    public int AwardsType;             //奖项类型

    public int Awards;            //奖项

    public string AwardsPic;            //奖杯图片

    /// <summary>
    /// Group and value are read as pairs: Target1 goes with Value1, Target2 with Value2.
    /// </summary>
    public int NoticeTarget1;         //通告对象组1  ENUM_NoticeTargetGroup

    public int NoticeValue1;          //通告对象类型1

    public int NoticeTarget2;         //通告对象组2  ENUM_NoticeTargetGroup

    public int NoticeValue2;          //通告对象类型2

    public int NPC1;              //奖项npc1

    public int NPC2;              //奖项npc2

    public int NPC3;              //奖项npc3

    /// <summary>
    /// Ability type N pairs with ability value N; the type is stored as a raw int that maps to
    /// ENUM_AbilityType.
    /// </summary>
    public int AbilityType1;             //影响属性对象类型1  ENUM_AbilityType

    public int AbilityValue1;             //属性影响值1

    public int AbilityType2;             //影响属性对象类型2

    public int AbilityValue2;             //属性影响值2

    public int AbilityType3;             //影响属性对象类型3

    public int AbilityValue3;             //属性影响值3

    public int AbilityType4;             //影响属性对象类型4

    public int AbilityValue4;             //属性影响值4

    /// <summary>
    /// Award ability type N pairs with award ability value N.
    /// </summary>
    public int AwardsAbilityType1;             //奖项增加属性

    public int AwardsAbilityValue1;             //奖项增加属性值

    public int AwardsAbilityType2;             //奖项增加属性2

    public int AwardsAbilityValue2;             //奖项增加属性值

    public int AwardsAbilityType3;             //奖项增加属性3

    public int AwardsAbilityValue3;             //奖项增加属性值3

    public int AwardsAbilityType4;             //奖项增加属性4

    public int AwardsAbilityValue4;             //奖项增加属性值4

    #endregion



    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
