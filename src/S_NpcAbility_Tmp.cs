// npc属性数据
public class S_NpcAbility_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                //唯一流水号
    /// <summary>
    /// Starting values for an NPC artist: position, experience and status.
    /// </summary>
    public int ArtsLocation;   //        艺人位置
    public int ArtsExp;        //        艺人已获得经验
    public int Status;                  // 艺人状态（空闲，工作中）
    public int Age;                     //  年龄
    public int BirthdayM;           //  生日月
    public int BirthdayD;           //   生日日
    public int Constellation;      //       星座
    public int Sex;                     //    性别
    public int Height;                  //       身高
    /// <summary>
    /// The field name is spelled as is; it must match the table column name for parsing.
    /// </summary>
    public int weighgt;                 //       体重
    public int Acting;                  //     演技
    public int Song;                    //      唱跳
    public int Manners;                 //     礼仪
    public int Eloquence;          //         口才
    public int Dynamic;                 //     魄力
    public int Wit;                     //      机智
    public int Confidence;          //          自信
    public int Physical;                //     体力
    public int Sexy;                    //      性感
    public int Rebellion;               //       叛逆
    public int Affinity;                //       亲和
    public int Fashion;                 //      时尚
    public int Fame;                    //       知名度
    public int Views;                   //       人气
    public int Pressure;                //        压力
    public int Brokerage;           //       经纪
    /// <summary>
    /// Each gift field holds a preference level per skill, and the levels are listed in the field
    /// note. Only eight skills have a gift preference.
    /// </summary>
    public int Gifts_Actiong;           // 演技礼物偏好{礼物等级}            9_免谈&3_有来无回&5_及格&9_欲罢不能
    public int Gifts_Song;          // 歌唱礼物偏好{礼物等级}
    public int Gifts_Manners;           // 礼仪礼物偏好{礼物等级}
    public int Gifts_Eloquence;         // 口才礼物偏好{礼物等级}
    public int Gifts_Dynamic;           // 魄力礼物偏好{礼物等级}
    public int Gifts_Wit;               // 机智礼物偏好{礼物等级}
    public int Gifts_Confidence;        // 自信礼物偏好{礼物等级}
    public int Gifts_Physical;          // 体力礼物偏好{礼物等级}
    /// <summary>
    /// Exp columns line up with the five Exp columns on notices.
    /// </summary>
    public int Exp_Acting;                  // 演技经验值
    public int Exp_Song;                    // 歌唱经验值
    public int Exp_Model;                   // 模特经验值
    public int Exp_Host;                    // 主持经验值
    public int Exp_Dance;                   // 舞蹈经验值
    /// <summary>
    /// Savvy N belongs to the same line of work as Exp N.
    /// </summary>
    public int Savvy_Acting;                // 演技悟性
    public int Savvy_Song;                  // 歌唱悟性
    public int Savvy_Model;                 // 模特悟性
    public int Savvy_Host;                  // 主持悟性
    public int Savvy_Dance;                 // 舞蹈悟性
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
