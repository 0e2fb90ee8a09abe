// 赠送情境
public class S_NpcGiftDialogue_Tmp : I_BaseDBF
{
    #region 表头
    /// <summary>
    /// The nine Dialogue fields form a three-by-three grid read by GetGiftDialog: friendly type 1,
    /// 2 or 3 selects fields 0–2, 3–5 or 6–8, and gift preference type 1, 2 or 3 selects the
    /// position within that group.
    /// </summary>
    public int GUID;              // 唯一流水号
    public string Dialogue_0;         // 赠送的对话_0
    public string Dialogue_1;         // 赠送的对话_1
    public string Dialogue_2;         // 赠送的对话_2
    public string Dialogue_3;         // 赠送的对话_3
    public string Dialogue_4;         // 赠送的对话_4
    public string Dialogue_5;         // 赠送的对话_5
    public string Dialogue_6;         // 赠送的对话_6
    public string Dialogue_7;         // 赠送的对话_7
    public string Dialogue_8;         // 赠送的对话_8
    #endregion

    /// <summary>
    /// 根据好感度和礼物类型获取对话内容
    /// </summary>
    /// <param name="friendlyType"></param>
    /// <param name="preferenceType"></param>
    /// <returns></returns>
    public string GetGiftDialog(ENUM_NPCFriendlyType friendlyType, ENUM_GiftPreferenceType preferenceType)
    {

        // 对 ENUM_NPCFriendlyType_1 回复的列
        if (friendlyType == ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_1)
        {
            // A matched cell is returned as stored, even if it is empty or null; the fallback is
            // used only for combinations that no branch matches.
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1)
                return Dialogue_0;
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2)
                return Dialogue_1;
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_3)
                return Dialogue_2;
        }

        // 对 ENUM_NPCFriendlyType_2 回复的列
        if (friendlyType == ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_2)
        {
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1)
                return Dialogue_3;
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2)
                return Dialogue_4;
            // Example: friendly type 2 with preference type 3 returns Dialogue_5 here.
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_3)
                return Dialogue_5;
        }

        // 对 ENUM_NPCFriendlyType_3 回复的列
        if (friendlyType == ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_3)
        {
            // Friendly type 3 reads the last group, Dialogue_6 to Dialogue_8.
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1)
                return Dialogue_6;
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2)
                return Dialogue_7;
            // A friendly type outside 1–3, or a preference type outside 1–3 even with a valid
            // friendly type, passes every branch and ends at system sentence 9105 below.
            if (preferenceType == ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_3)
                return Dialogue_8;
        }
        // 兜底：
        return SentenceManager.GetSystemSentence(9105);
    }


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
