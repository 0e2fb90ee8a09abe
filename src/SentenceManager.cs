/*
 * Looks up text by GUID and, on Awake, fills this object's label with it. Its static helpers also
 * let other code look up sentences, replace placeholders with the player's names, and read integer
 * or floating define values from the game data tables. Missing records become an empty string or
 * zero rather than an error.
 */
using UnityEngine;

public class SentenceManager : MonoBehaviour {
    [SerializeField]
    private int sentenceGUID;

    /// <summary>
    /// 系統字串編號, 名稱後的數字即 GUID
    /// </summary>
    public static class ENUM_SystemSentenceType
    {
        public const int ENUM_SystemSentence_1287 = 1287;
        public const int ENUM_SystemSentence_24004 = 24004;
        public const int ENUM_SystemSentence_24008 = 24008;
        public const int ENUM_SystemSentence_24013 = 24013;
        public const int ENUM_SystemSentence_24014 = 24014;
        public const int ENUM_SystemSentence_24103 = 24103;
    }

    /// <summary>
    /// 定義值編號, 名稱後的數字即 GUID
    /// </summary>
    public static class ENUM_DefineValueType
    {
        public const int ENUM_DefineValue_1801 = 1801;
    }

    // Use this for initialization
	void Awake () {
        SetSystemSentence();
	}

    /// <summary>
    /// 設定Label文字
    /// </summary>
    private void SetSystemSentence()
    {
        UILabel tmpLabel = GetComponent<UILabel>();
        // Without a UILabel on the object, the sentenceGUID field has no effect.
        if ( tmpLabel == null )
        {
            return;
        }

        tmpLabel.text = GetSystemSentence( sentenceGUID );
    }

    /// <summary>
    /// 取得System內的文字
    /// </summary>
    /// <param name="sentenceGuid"></param>
    /// <returns></returns>
    public static string GetSystemSentence( int sentenceGuid )
    {
        // The main sentence table is checked first, then the preload table, so a GUID present in
        // both uses the main entry; found in neither, it gives an empty string.
        S_Sentence_Tmp sentence_tmp = GameDataDB.SentenceDB.GetData(sentenceGuid);
        if (sentence_tmp != null)
        {
            return sentence_tmp.Sentence;
        }

        S_Sentence_Tmp preload_sentence_tmp = GameDataDB.SentencePreloadDB.GetData(sentenceGuid);
        if (preload_sentence_tmp != null)
        {
            return preload_sentence_tmp.Sentence;
        }

        return string.Empty;
    }

    /// <summary>
    /// 取代字元
    /// </summary>
    /// <param name="contentStr"></param>
    /// <returns></returns>
    public static string GetReplaceString(string contentStr)
    {
        string replaceStr = contentStr;
        // [e] becomes a line break, and [ma], [mb] and [mn] become the role name, baby name and
        // nickname from the role system.
        string newContent = replaceStr.Replace("[e]", "\n");
        newContent = newContent.Replace("[ma]", SWDApplication.instance.roleSystem.GetRoleName());
        newContent = newContent.Replace("[mb]", SWDApplication.instance.roleSystem.GetRoleBabyName());
        newContent = newContent.Replace("[mn]", SWDApplication.instance.roleSystem.GetRoleNickName());
        return newContent;
    }

    /// <summary>
    /// 取得自定數值 代表物所含的 Value(Int)，包含 ItemGUID、UnitGUID等等
    /// </summary>
    /// <param name="GUID"></param>
    /// <returns></returns>
    public static int GetDefineValueInt(int GUID)
    {
        S_DefineValueInt_Tmp defineValueIntTmp = GameDataDB.DefineValueIntDB.GetData(GUID);
        if (defineValueIntTmp == null)
        {
            // A missing record reads as 0, the same as a stored 0; the float variant below returns
            // 0.0 the same way.
            return 0;
        }
        return defineValueIntTmp.ValueInt;
    }

    /// <summary>
    /// 取得自定數值 代表物所含的 Value(Float)，包含 ItemGUID、UnitGUID等等
    /// </summary>
    /// <param name="GUID"></param>
    /// <returns></returns>
    public static double GetDefineValueFloat(int GUID)
    {
        S_DefineValueFloat_Tmp defineValueFloatTmp = GameDataDB.DefineValueFloatDB.GetData(GUID);
        if (defineValueFloatTmp == null)
        {
            return 0.0;
        }
        return defineValueFloatTmp.ValueFloat;
    }

}
