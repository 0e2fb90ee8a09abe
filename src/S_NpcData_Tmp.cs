/*
 * Holds one row of NPC base data and derives the NPC's portrait names from its GUID. Both
 * GetNpcSpriteName and GetPortraitAtlas build the key "Npc_Normal_" followed by the GUID, so an
 * NPC with GUID 12 maps to Npc_Normal_12.
 */
using UnityEngine;


// npc基础数据
public class S_NpcData_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public ENUM_ArtistType Type;// 艺人类型
    public string ArtsName;             //艺名
    public string BabyName;             //真实姓名（没用了）
    public string NickName;             //昵称
    public int MaxFavorability;         //最大的好感度
    public int MaxFavorabilityLevel;    //最大的好感度等级
    public int CanExplore; //是否可以探索  0：不可 1：可
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    public UIAtlas GetPortraitAtlas()
    {
        // Passes that same key to ResourceManager, so the prefix must change in both methods
        // together.
        return ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + GUID.ToString());
    }

    public string GetNpcSpriteName()
    {
        return "Npc_Normal_" + GUID.ToString();
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
