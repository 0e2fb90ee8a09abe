/*
 * Static helpers shared across the game: texture work, validation of player-entered role names,
 * UTC+8 time helpers with numeric date formats, atlas swapping over a UI hierarchy, and data-table
 * checks that parse JSON rows and log values with English letters or Chinese characters of the
 * other script. The script checks rest on IsGBCode, IsGBKCode and IsBig5Code, which encode text
 * and test its first two bytes. Conversion between scripts goes through the Windows LCMapString
 * function. The grayscale routine keeps one shared transparent template in the static transparent
 * field and clones it for each result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;
using System.Runtime.InteropServices;

public class S_Tools {

    #region 語系判斷使用 Dll 與 Static Function
    /// <summary>
    /// Locale and mapping-flag values passed to LCMapString; the mapping flag picks the target
    /// script.
    /// </summary>
    const int LOCALE_SYSTEM_DEFAULT = 0x0800;
    const int LCMAP_SIMPLIFIED_CHINESE = 0x02000000;
    const int LCMAP_TRADITIONAL_CHINESE = 0x04000000;

    /// <summary>
    /// Imported from the Windows kernel32 library, so the two conversion methods that call it need
    /// that library at run time.
    /// </summary>
    [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
    static extern int LCMapString(int Locale, int dwMapFlags, string lpSrcStr, int cchSrc, [Out] string lpDestStr, int cchDest);
    #endregion

    /// <summary>
    /// Fully transparent template sized like the last converted texture; ColorfulToGrayscale
    /// rebuilds it only when the size changes and clones it for each result.
    /// </summary>
    public static Texture2D transparent;  

    /// <summary>
    /// 將圖片灰階化
    /// </summary>
    /// <param name="sourceTex"></param>
    /// <returns></returns>
    public static Texture2D ColorfulToGrayscale(Texture2D sourceTex)
    {
        if (sourceTex == null)
        {
            SWDApplication.UniWarningDebug("Warning:未提供轉換的來源圖檔!");
            return null;
        }

        int tmpWidth = sourceTex.width;
        int tmpHeight = sourceTex.height;

        // A 64x32 source after a 64x64 one forces a new 64x32 template, filled pixel by pixel with
        // Color(0,0,0,0).
        if (transparent == null || transparent.width != tmpWidth || transparent.height != tmpHeight)
        {
            transparent = new Texture2D(tmpWidth, tmpHeight);
            //fill the texture with fully transparent pixels
            for (int x = 0; x < tmpWidth; x++)
                for (int y = 0; y < tmpHeight; y++)
                    transparent.SetPixel(x, y, new Color(0, 0, 0, 0));
        }

        // Each call returns its own copy, so the caller owns newTex and the shared template is not
        // written to.
        Texture2D newTex = UnityEngine.Object.Instantiate(transparent) as Texture2D;

        for (int x = 0; x < tmpWidth; x++)
        {
            for (int y = 0; y < tmpHeight; y++)
            {
                // Pixels with alpha at or below 0.1 are never written, so they keep the
                // transparent value cloned from the template.
                Color c = sourceTex.GetPixel(x, y);

                //如果不是透明才需灰階化處理
                if (!(c.a <= 0.1f))
                {
                    // Luma uses the standard 0.299/0.587/0.114 weights, so pure red (1,0,0) gives
                    // 0.299. Alpha becomes 0 when the intensity is at most 0.1, which also makes
                    // near-black pixels transparent, and 1 otherwise.
                    float intensity = (c.r * 0.299f) + (c.g * 0.587f) + (c.b * 0.114f);
                    
                    newTex.SetPixel(x, y, new Color(intensity,intensity,intensity, intensity <= 0.1f ? 0 : 1));
                }
            }
        }
        // Apply uploads the SetPixel changes to the texture used for rendering.
        newTex.Apply();
        return newTex;
    }

    /// <summary>
    /// 取得渲染的角色截圖
    /// </summary>
    /// <returns></returns>
    public static Texture2D GetStardomRenderTexture(Camera cam)
    {
        // Only a null camera is guarded; the camera must also have a targetTexture, since its size
        // is read next.
        if(cam==null)
            return null;

        int tmpWidth = cam.targetTexture.width;
        int tmpHeight = cam.targetTexture.height;

        Texture2D newTex = new Texture2D(tmpWidth,tmpHeight);
        // ReadPixels copies from the active render texture. So the camera's target is made active,
        // rendered into, read from its bottom-left corner, and then cleared as the active target.
        RenderTexture.active = cam.targetTexture;
        cam.Render();
        newTex.ReadPixels(new Rect(0,0,tmpWidth,tmpHeight),0,0);

        RenderTexture.active = null;
        newTex.Apply();
        return newTex;
    }

    void Start()
    {
        SWDApplication.instance.StartCoroutine("UploadPNG");
    }

    //截圖坐下載圖
    public IEnumerator UploadPNG()
    {
        // Screen reads need the frame to be fully drawn, so the coroutine waits for end of frame
        // before ReadPixels.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D t = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        t.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        t.Apply();
        // Encode texture into PNG
        byte[] byt = t.EncodeToPNG();
        UnityEngine.Object.Destroy(t);
    }

    /// <summary>
    /// 機驗是否含有 非中文或英文|| 空白 || ; || # || NPC名稱
    /// </summary>
    /// <param name="roleName"></param>
    /// <returns></returns>
    public static bool CheckRoleNameLegality(string roleName)
    {
        int count = 0;
        string patternChinese = @"^[\u4e00-\u9fa5]$";
        string patternE = @"^[A-Za-z0-9]+$";
        
        for (int i = 0; i < roleName.Length; i++)
        {
            string tempString = roleName.Substring(i, 1);
            if (Regex.IsMatch(tempString, patternChinese))
            {
                count += 2;
            }
            else if (Regex.IsMatch(tempString, patternE))
            {
                count += 1;
            }
            else
            {
                SWDApplication.UniDebug("輸入非中文或英文");
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIllegal);
                return false;
            }
        }

        // The limit is 12 units: six Chinese characters (6x2=12) pass and seven (14) fail. 'ab'
        // plus five Chinese characters gives 2+10=12 and passes.
        if (count > 12)
        { // 計算名稱長度大於 12
            SWDApplication.UniDebug("Name Limit : " + count);
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameLimit);
            return false;
        }

        if (roleName.Contains(" "))
        { // 包含空白字元
            SWDApplication.UniDebug("Space char");
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIllegal);
            return false;
        }

        if (roleName.Contains(";"))
        { // 包含 ;
            SWDApplication.UniDebug("; char");
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIllegal);
            return false;
        }

        if (roleName.Contains("#"))
        { // 包含 #
            SWDApplication.UniDebug("# char");
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIllegal);
            return false;
        }

        // An empty name skips the loop with count 0, so it reaches this check and gets its own
        // InputNameNull message.
        if (roleName.Equals(string.Empty))
        { // 名稱空白
            SWDApplication.UniDebug("Name Empty");
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameNull);
            return false;
        }

        // ResetByOrder must come first so GetDataByOrder walks the NPC table from its first
        // record. A name equal to any NPC nickname is rejected.
        int dataSize = GameDataDB.NpcDataDB.GetDataSize();
        GameDataDB.NpcDataDB.ResetByOrder();
        for (int i = 0; i < dataSize; i++)
        {
            S_NpcData_Tmp npcData = GameDataDB.NpcDataDB.GetDataByOrder();
            if (roleName.Equals(npcData.NickName))
            { // 名稱已經被使用了
                SWDApplication.UniDebug("NPC Name");
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIsNPC);
                return false;
            }
        }

        // The role system's own character check runs last. The method shows one confirm window for
        // the first rule that fails and returns true only when every check passes.
        if (SWDApplication.instance.roleSystem.CheckIllegalCharacter(roleName))
        { // 包含非法字元
            SWDApplication.UniDebug("error char");
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameIllegal);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 取得Timezone+8的DateTime。
    /// </summary>
    /// <returns></returns>
    public static DateTime GetServerDateTime()
    {
        // Fixed offset of 8 hours from UTC with no daylight rule; the returned value still carries
        // DateTimeKind.Utc.
        DateTime tmpTime = new DateTime();
        tmpTime = DateTime.UtcNow;
        return tmpTime.AddHours(8);
    }

    /// <summary>
    /// 取得前一天Timezone+8的DateTime。
    /// </summary>
    /// <returns></returns>
    public static DateTime GetServerDateTimeYesterday()
    {
        DateTime tmpTime = new DateTime();
        // Same UTC+8 clock, moved back one whole day.
        tmpTime = DateTime.UtcNow.AddHours(8).AddDays(-1);

        return tmpTime;
    }
    /// <summary>
    /// 取得Timezone+8的DateTime。
    /// </summary>
    /// <returns></returns>
    public static int GetServerDateFormatForDay()
    {
        DateTime tmpTime = GetServerDateTime();

        long outValue = 0;
        // Builds yyyyMMdd as text (four-digit year, two-digit month and day) and parses it. The
        // result is an eight-digit number that compares in date order; if parsing fails, outValue
        // stays 0.
        long.TryParse(tmpTime.Year.ToString("0000") + tmpTime.Month.ToString("00") + tmpTime.Day.ToString("00"), out outValue);
        return (int)outValue;
    }

    /// <summary>
    /// 取得Timezone+8的DateTime。
    /// </summary>
    /// <returns></returns>
    public static long GetServerDateFormatForSecond()
    {
        DateTime tmpTime = GetServerDateTime();

        long outValue = 0;
        // Same idea with hour, minute and second appended. The result has 14 digits, which exceeds
        // int's range, so it is returned as long.
        long.TryParse(tmpTime.Year.ToString("0000") + tmpTime.Month.ToString("00") + tmpTime.Day.ToString("00") + tmpTime.Hour.ToString("00") + tmpTime.Minute.ToString("00") + tmpTime.Second.ToString("00"), out outValue);
        return outValue;
    }

    /// <summary>
    /// 將Root與子物件下的Atlas皆改為某一個。
    /// </summary>
    /// <param name="root"></param>
    /// <param name="atlasName"></param>
    public static void AtlasReplaceHandler(Transform root, string atlasName)
    {
        // Resolves the atlas by name first; an unknown name logs a warning and changes nothing.
        UIAtlas atlas = ResourceManager.Instance.GetUI(atlasName);
        if (atlas == null)
        {
            SWDApplication.UniWarningDebug("替換所有Atlas失敗，找不到Atlas:" + atlasName);
            return;
        }

        // The true argument includes inactive descendants as well as root itself, so hidden
        // sprites are switched too.
        UISprite[] SpriteList = root.GetComponentsInChildren<UISprite>(true);
        if (SpriteList == null || SpriteList.Length == 0)
        {
            return;
        }
        
        for (int i = 0; i < SpriteList.Length; i++)
        {
            if (SpriteList[i] == null)
            {
                continue;
            }
            SpriteList[i].atlas = atlas;
        }
        SWDApplication.UniDebug("成功替換Atlas! :"+atlas.name);
    }

    /// <summary>
    /// 將Root與子物件下的Atlas皆改為某一個。
    /// </summary>
    /// <param name="root"></param>
    /// <param name="atlas"></param>
    public static void AtlasReplaceHandler(Transform root, UIAtlas atlas)
    {
        if (atlas == null)
        {
            SWDApplication.UniWarningDebug("替換所有Atlas失敗，Atlas null");
            return;
        }

        // Same traversal as the name-based overload, for callers that already hold the atlas.
        UISprite[] SpriteList = root.GetComponentsInChildren<UISprite>(true);
        if (SpriteList == null || SpriteList.Length == 0)
        {
            return;
        }

        for (int i = 0; i < SpriteList.Length; i++)
        {
            if (SpriteList[i] == null)
            {
                continue;
            }
            SpriteList[i].atlas = atlas;
        }
        SWDApplication.UniDebug("成功替換Atlas! :" + atlas.name);
    }

    public static string DateToString(int iData)
    {
        // Reverses GetServerDateFormatForDay: an eight-digit yyyyMMdd value becomes yyyy/MM/dd
        // through fixed slices at 0, 4 and 6. Fewer than eight digits makes Substring throw
        // ArgumentOutOfRangeException, and digits beyond the eighth are dropped.
        string tmpStr_Data = iData.ToString();

        string tmpStr_DateString = tmpStr_Data.Substring(0, 4) + "/" + tmpStr_Data.Substring(4, 2) + "/" + tmpStr_Data.Substring(6, 2);

        return tmpStr_DateString;
    }

    /// <summary>
    /// 檢查 JSON Data的內容是否含英文
    /// </summary>
    /// <param name="iJsonString"></param>
    public static void CheckJsonDataIsEnglish( string iJsonString , string iDBFName )
    {

        // The JSON must be an object, since it is cast to IDictionary to list its keys; each value
        // is checked on its own.
        JsonData tmpRawData = JsonMapper.ToObject( iJsonString );
        Regex tmpRegex = new Regex("^[A-Za-z]+$");
        foreach( string _key in ((IDictionary)tmpRawData).Keys )
        {
            string tmpStr = tmpRawData[_key].ToString();
            // A key is skipped when its name contains any of these fragments. IndexOf here is
            // case-sensitive, so 'path' does not match 'Path'.
            if( _key.IndexOf("Act") !=-1)
            {// 忽略動畫 相關 Key
                continue;
            }

            if( _key.IndexOf("Atlas") != -1 )
            {// 忽略圖集 相關 Key
                continue;
            }

            if( _key.IndexOf("ChangePart") != -1 )
            {// 忽略 ChangePart 相關 Key
                continue;
            }

            if( _key.IndexOf( "Color" ) != -1 )
            {// 忽略顏色 相關 Key
                continue;
            }

            if( _key.IndexOf("Icon") != -1 )
            {// 忽略Icon 相關 Key
                continue;
            }

            if( _key.IndexOf("ItemID") != -1 )
            {// 忽略物品編號 相關 Key
                continue;
            }

            if( _key.IndexOf("ItemType") != -1 )
            {// 忽略物品類型 相關 Key
                continue;
            }

            if( _key.IndexOf("JobsBase") != -1 )
            {// 忽略 JobsBase 相關 Key
                continue;
            }

            if ( _key.IndexOf("NoticeBase") != -1 )
            {// 忽略 NoticeBase 相關 Key
                continue;
            }

            if( _key.IndexOf("Music") != -1 )
            {// 忽略音樂 相關 Key
                continue;
            }

            if( _key.IndexOf("Path") != -1 )
            {// 忽略檔案路徑 相關 Key
                continue;
            }

            if( _key.IndexOf("Pic") != -1 )
            {// 忽略圖片 相關 Key
                continue;
            }

            if( _key.IndexOf("Sprite") != -1 )
            {// 忽略精靈 相關 Key
                continue;
            }

            if( _key.IndexOf("Sound") != -1 )
            {// 忽略聲音 相關 Key
                continue;
            }

            // From here the skip tests look at the value, not the key: a value containing
            // Loading_, GM_, SP_ or TEST_ anywhere is ignored.
            if( tmpStr.IndexOf("Loading_") != -1 )
            {// 忽略 和 Loading_ 相關 Key
                continue;
            }

            if( tmpStr.IndexOf( "GM_" ) != -1 )
            {// 忽略 和 GM_相關 Key
                continue;
            }

            if( tmpStr.IndexOf( "SP_" ) != -1 )
            {// 忽略 和 SP_相關 Key
                continue;
            }

            if( tmpStr.IndexOf( "TEST_" ) != -1 )
            {// 忽略 和 TEST_相關 Key( TEST_S001_0010_1 等等)
                continue;
            }

            // Scans until the first ASCII letter and reports the value only if it contains no '['.
            // The break limits output to one warning per key. tmpRawData[0] is the row's first
            // field, logged as its GUID.
            char[] tmpStrToCharArray = tmpStr.ToCharArray();
            for( int i = 0 ; i < tmpStrToCharArray.Length ; ++i )
            {
                if( tmpRegex.IsMatch( tmpStrToCharArray[i].ToString() ) )
                {
                    if( tmpStr.IndexOf("[") == -1 )
                    {
                        SWDApplication.UniWarningDebug("有英文字的DBF:"+ iDBFName +", GUID:"+tmpRawData[0].ToString()+", Key:"+_key+", 內容:"+tmpStr);
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 是否為GB2312
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    static public bool IsGBCode(string word)
    {
        // Encodes the whole string but inspects only the first two bytes: a lead of 176-247 and a
        // trail of 160-254 count as GB2312. A one-byte result, such as an ASCII letter, returns
        // false.
        byte[] s = System.Text.Encoding.GetEncoding("GB2312").GetBytes(word);
        if (s.Length > 1)
        {
            byte v = s[0];
            byte s2 = s[1];
            if(v >= 176 &&  v<=247 && s2 >=160 &&s2 <=254)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 是否為GBK
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    static public bool IsGBKCode(string word)
    {
        // GBK uses wider ranges, a lead of 129-254 and a trail of 64-254, so it accepts every byte
        // pair the GB2312 test accepts, and more.
        byte[] s = System.Text.Encoding.GetEncoding("GBK").GetBytes(word);
        if (s.Length > 1)
        {
            byte v = s[0];
            byte s2 = s[1];
            if (v >= 129 && v <= 254 && s2 >= 64 && s2 <= 254)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 是否為Big5
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    static public bool IsBig5Code(string word)
    {
        // Big5 requires a lead of 129-254 with a trail in 64-126 or 161-254. A character that
        // encodes to a single byte fails the length check.
        byte[] s = System.Text.Encoding.GetEncoding("Big5").GetBytes(word);
        if (s.Length > 1)
        {
            byte v = s[0];
            byte s2 = s[1];
            if (v >= 129 && v <= 254)
            {
                if ((s2 >= 64 && s2 <= 126) || (s2 >= 161 && s2 <= 254))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否為Big5
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    static public bool IsBig5SpecialCode(string word)
    {
        // Tests only the Big5 lead byte, which must be 161 or 162. CheckJsonDataIsChinese uses
        // this to exempt such characters.
        byte[] s = System.Text.Encoding.GetEncoding("Big5").GetBytes(word);
        if (s.Length > 1)
        {
            byte v = s[0];
            byte s2 = s[1];
            if (v >= 161 && v <= 162)
            {
                return true;
            }
        }
        return false;
    }

    public static string IsContainsSimplifiedChinese(string content)
    {
        // Returns the first character that passes the GB2312 or GBK test but not the Big5 test, or
        // an empty string when none does. Despite the Is prefix the result is a string, and its
        // length is the yes/no answer.
        char[] contentChar = content.ToCharArray();

        foreach (char c in contentChar)
        {
            if (IsGBCode(c.ToString()) || IsGBKCode(c.ToString()))
            {
                if (IsBig5Code(c.ToString()))
                {
                    continue;
                }
                else
                {
                    return c.ToString();
                }
            }
        }

        return string.Empty;
    }

    public static string IsContainsTraditionalChinese(string content)
    {
        // Mirror of the simplified check: returns the first character that passes Big5 but not
        // GB2312. Only GB2312 is tested here, not GBK.
        char[] contentChar = content.ToCharArray();

        foreach (char c in contentChar)
        {
            if (IsBig5Code(c.ToString()))
            {
                if (IsGBCode(c.ToString()))
                {
                    continue;
                }
                else
                {
                    return c.ToString();
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 檢查 JSON Data的內容是否含中文
    /// </summary>
    /// <param name="iJsonString"></param>
    public static void CheckJsonDataIsChinese( string iJsonString , string iDBFName , bool bFilterTraditionalCharacters)
    {
        // The flag picks the direction: true reports traditional characters in simplified data,
        // false reports simplified characters in traditional data.
        JsonData tmpRawData = JsonMapper.ToObject(iJsonString);
        foreach (string _key in ((IDictionary)tmpRawData).Keys)
        {
            string tmpStr = tmpRawData[_key].ToString();

			// Values under keys containing LogNote are never checked.
			if( _key.IndexOf( "LogNote") != -1 )
			{// 忽略Log說明文件
				continue;
			}

            string firstErrorStr = string.Empty;
            if (bFilterTraditionalCharacters)
            {
                firstErrorStr = IsContainsTraditionalChinese(tmpStr);
            }
            else
            {
                firstErrorStr = IsContainsSimplifiedChinese(tmpStr);
            }

            if (firstErrorStr.Length == 0)
            {
                continue;
            }

            // Only the first flagged character of each value is tested against these exemptions.
            // When it is exempt, the whole value is skipped without looking for later flagged
            // characters.
            if (IsBig5SpecialCode(firstErrorStr))
            {
                continue;
            }

            // Fixed list of single characters that are exempt when they are the first one flagged.
            if ( firstErrorStr == "嫚" )
            {
                continue;
            }

            if ( firstErrorStr == "連" )
            {
                continue;
            }

            if ( firstErrorStr == "狆" )
            {
                continue;
            }

            if ( firstErrorStr == "囍" )
            {
                continue;
            }

			if( firstErrorStr == "α" ) 
			{
				continue;
			}

			if( firstErrorStr == "瑄" )
			{
				continue;
			}

			if( firstErrorStr == "吶" )
			{
				continue;
			}

			if( firstErrorStr == "萩" )
			{
				continue;
			}

			if( firstErrorStr == "吋" )
			{
				continue;
			}

			if( firstErrorStr == "欸" )
			{
				continue;
			}

			if( firstErrorStr == "呿" )
			{
				continue;
			}

			if( firstErrorStr == "碼" )
			{
				continue;
			}

			if( firstErrorStr == "謢" )
			{
				continue;
			}

			if( firstErrorStr == "搥" )
			{
				continue;
			}

			if( firstErrorStr == "蔘" )
			{
				continue;
			}

			if( firstErrorStr == "旻" )
			{
				continue;
			}

			if( firstErrorStr == "動" )
			{
				continue;
			}

			if( firstErrorStr == "苺" )
			{
				continue;
			}

			if( firstErrorStr == "牠" )
			{
				continue;
			}
				
			if( firstErrorStr == "捥" )
			{
				continue;
			}

			if( firstErrorStr == "摀" )
			{
				continue;
			}

			if( firstErrorStr == "廋" )
			{
				continue;
			}

            // Both messages name the table, the row's first field as GUID, the key, the value and
            // the first flagged character.
            if (bFilterTraditionalCharacters)
            {
                SWDApplication.UniWarningDebug("簡體版有繁體字的DBF:" + iDBFName + ", GUID:" + tmpRawData[0].ToString() + ", Key:" + _key + ", 內容:" + tmpStr + ", 錯誤首字:[" + firstErrorStr + "]");
            }
            else
            {
                SWDApplication.UniWarningDebug("繁體版有簡體字的DBF:" + iDBFName + ", GUID:" + tmpRawData[0].ToString() + ", Key:" + _key + ", 內容:" + tmpStr + ", 錯誤首字:[" + firstErrorStr + "]");
            }            
        }
    }

    /// <summary>
    /// 貝茲曲線
    /// </summary>
    /// <param name="iPoint0">起點</param>
    /// <param name="iPoint1">控點1</param>
    /// <param name="iPoint2">控點2</param>
    /// <param name="iPoint3">終點</param>
    /// <param name="iTime">0.0f~1.0f 的時間</param>
    /// <returns>世界座標 Vector3</returns>
    public static Vector3 BezierCurve(Vector3 iPoint0, Vector3 iPoint1, Vector3 iPoint2, Vector3 iPoint3, float iTime)
    {
        //套入公式：B(t) = (1-t)^3 * P0 + 3 * (1-t)^2 * t * P1 + 3 * (1-t)* t^2 * P2 +t^3 * P3
        float oneMinusT = 1.0f - iTime;
        // Powers are precomputed for the cubic form. At t=0.5 the weights are 0.125, 0.375, 0.375
        // and 0.125, giving 0.125*(P0+P3)+0.375*(P1+P2). t=0 returns iPoint0, t=1 returns iPoint3,
        // and t is not clamped.
        float powT = iTime * iTime;
        float powOneMinusT = oneMinusT * oneMinusT;
        float pow3OneMinusT = powOneMinusT * oneMinusT;
        float pow3T = powT * iTime;

        Vector3 vRet = pow3OneMinusT * iPoint0;
        vRet += 3.0f * powOneMinusT * iTime * iPoint1;
        vRet += 3.0f * oneMinusT * powT * iPoint2;
        vRet += pow3T * iPoint3;

        return vRet;
    }

    /// <summary>
    /// 檢查是否為英文， 數字， 指定字元
    /// </summary>
    /// <param name="iChar"></param>
    /// <returns></returns>
    public static bool IsSpecialEnglishNumberEChar( char iChar )
    {
        // Each pattern sees one character. The lookahead matches one of @ # $ % ^ & + =, the
        // second pattern an ASCII letter, the third an ASCII digit. All three Regex objects are
        // built on every call.
        Regex tmpRegexSpecialChar = new Regex("(?=.*[@#$%^&+=])");// 指定英文字元
        Regex tmpRegexEnglish = new Regex("^[A-Za-z]+$");
        // ^[0-9]*$ would also match an empty string, but a char turned into a string is never
        // empty.
        Regex tmpRegexNumber = new Regex("^[0-9]*$");

        if( tmpRegexSpecialChar.IsMatch( iChar.ToString() ) )
        {
            return true;
        }

        if( tmpRegexEnglish.IsMatch( iChar.ToString() ) )
        {
            return true;
        }

        if( tmpRegexNumber.IsMatch( iChar.ToString() ) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 轉換 String的數字內容成 Int
    /// </summary>
    /// <param name="iString"></param>
    /// <returns></returns>
    public static int StringToInt( string iString )
    {
        // Keeps the characters that parse as a single digit and joins them, so 'a1b2' becomes '12'
        // and returns 12. With no digits, int.Parse gets an empty string and throws
        // FormatException; more digits than int holds throw OverflowException.
        string outStr = string.Empty;
        for( int i = 0 ; i < iString.Length ; ++i )
        {
            int tmpIntValue = 0;
            if( int.TryParse( iString[i].ToString() , out tmpIntValue ) )
            {
                outStr += tmpIntValue.ToString();
            }
        }

        return int.Parse( outStr );
    }

    /// <summary>
    /// 檢查是否全都是數字
    /// </summary>
    /// <param name="iString"></param>
    /// <returns></returns>
    public static bool CheckAllNumber( string iString )
    {
        // Each character must parse as an int on its own; an empty string skips the loop and
        // returns true.
        for( int i = 0 ; i < iString.Length ; ++i )
        {
            int tmpIntValue = 0;
            if( int.TryParse( iString[i].ToString() , out tmpIntValue ) == false )
            {
                return false;
            }
        }
        return true;
    }

    #region 語系判斷使用 Dll 與 Static Function
    /// <summary>
    /// 轉換成簡體中文
    /// </summary>
    /// <param name="argSource"></param>
    /// <returns></returns>
    public static String ToSimplifiedChinese(string argSource)
    {
        // The output is a string of spaces the same length as the input, which LCMapString fills
        // through its [Out] parameter with locale 0x0800 and the simplified flag.
        string outputSimplifiedChinese = new string(' ', argSource.Length);
        LCMapString(LOCALE_SYSTEM_DEFAULT, LCMAP_SIMPLIFIED_CHINESE, argSource, argSource.Length, outputSimplifiedChinese, argSource.Length);
        return outputSimplifiedChinese;
    }

    /// <summary>
    /// 轉換成繁體中文
    /// </summary>
    /// <param name="argSource"></param>
    /// <returns></returns>
    public static String ToTraditionalChinese(string argSource)
    {
        // Same call with the traditional-Chinese flag.
        string outputTraditionalChinese = new string(' ', argSource.Length);
        LCMapString(LOCALE_SYSTEM_DEFAULT, LCMAP_TRADITIONAL_CHINESE, argSource, argSource.Length, outputTraditionalChinese, argSource.Length);
        return outputTraditionalChinese;
    }
    #endregion

    /// <summary>
    /// 有連父物件的快速複製 Function
    /// </summary>
    /// <param name="iCloneSource"></param>
    public static GameObject GameInstantiate(GameObject iCloneSource)
    {
        // The clone goes under the source's parent at the same local position. Its scale is then
        // reset to 1 on every axis, because assigning transform.parent keeps world scale.
        GameObject GO = UnityEngine.Object.Instantiate(iCloneSource) as GameObject;
        GO.transform.parent = iCloneSource.transform.parent;
        GO.transform.localPosition = iCloneSource.transform.localPosition;
        GO.transform.localScale = Vector3.one;
        return GO;
    }
}
