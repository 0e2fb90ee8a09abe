/// <summary>
/// Plain data holder with four public string fields, no methods or validation.
/// </summary>
public class DBFLoadData
{
    public string DBFPath;

    public string DBFLocalPath;

    public string DBFFileTime;

    public string DBFMD5;
}
