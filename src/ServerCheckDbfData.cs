using System.Collections.Generic;

/// <summary>
/// 一個 DBF 檔案送給伺服器檢查一致性的資料: 讀入的行數,及每個 GUID 的原始 JSON 行
/// </summary>
public class ServerCheckDbfData
{
    public int Count = 0;
    public Dictionary<int, string> JsonCodeLineDictionary = new Dictionary<int, string>();
}
