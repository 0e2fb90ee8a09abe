using System.Text;

/// <summary>
/// DBF 檔案內容的解碼: 表格為 UTF-8 的 JSON 文字行
/// </summary>
public static class C_FileCodec
{
    public static string DecodeBytes(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }
}
