/// <summary>
/// Holds one ballot entry's role, vote count and appearance, with salon and wear ID arrays sized by
/// their position enums; Init zeroes every field and slot in place.
/// </summary>
public class S_MastersBallot
{
    public int iIndex;
    public int iRoleID;
    public int iVotes;
    public int iHairColor;
    public int[] sSalonID;
    public int[] sWearID;

    public S_MastersBallot()
    {
        sSalonID = new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max];
        sWearID = new int[(int)ENUM_WearPosition.ENUM_WearPosition_Max];
        Init();
    }

    public void Init()
    {
        iIndex = 0;
        iRoleID = 0;
        iVotes = 0;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        for (int i = 0; i < sWearID.Length; i++)
        {
            sWearID[i] = 0;
        }
    }
}
