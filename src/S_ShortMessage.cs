//短信
public class S_ShortMessage
{
    public int iSMID;                                 //短信ID
    public int iDBFID;                                //短信的台词ID
    public ENUM_ShortMessageType emType;                   //短信类型

    public S_ShortMessage()
    {
        Init();
    }

    /// <summary>
    /// Resets both IDs to 0 and the type to Phone, so a reset message reads as a phone message with
    /// no ID.
    /// </summary>
    public void Init()
    {
        iSMID = 0;
        iDBFID = 0;
        emType = ENUM_ShortMessageType.ENUM_ShortMessageType_Phone;
    }
}
