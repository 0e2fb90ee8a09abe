/// <summary>
/// 【消息】战报
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateBattleReport : JSONPG_ResultBase
{
    /// <summary>
    /// Player or NPC. The appearance fields apply to a player target, and iNpcGUID to an NPC
    /// target.
    /// </summary>
    public ENUM_BattleType emType;             //类型:Player or NPC
    /// <summary>
    /// The round number of this report.
    /// </summary>
    public int iRound;

    //敌我双方属性
    public int iOwnerPoint;         //己方分数    
    public int iOwnerPower;         //己方战力

    public string strTargetRoleName;//敌方昵称

    public int iTargetPoint;        //敌方分数
    public int iTargetPower;        //敌方战力

    //目标角色外观

    public int iHairColor;  //发色        
    /// <summary>
    /// May be null, for example when the target is an NPC.
    /// </summary>
    public int[] sSalonID;//各发型

    public int[] sWearID;//穿戴

    /// <summary>
    /// Only meaningful when emType is an NPC fight.
    /// </summary>
    public int iNpcGUID;//目标NPCspawn的GUID
    public int iBattlePromptDBFID;//战斗提示信息，对于NPCspawn配置External/battleprompt.txt的ID；如果非0，客户端会调出特殊对话框。 
    public JSONPG_MtoC_RoleSync_UpdateBattleReport()
        : base()
    {

    }
}
