using System.Text;

/// <summary>
/// DBF 檔案內容的解碼。
/// The original table encoding is not in the sources and is not reproduced: the shipped .dbfs
/// tables are plain UTF-8 JSON lines, so decoding gives their text.
/// </summary>
public static class C_FileCodec
{
    public static string DecodeBytes(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }
}
