/// <summary>
/// Holds one ranking row with a role's name, votes, rank, level and appearance, keeping salon IDs
/// but no wear IDs; Init zeroes the numbers and leaves the name empty rather than null.
/// </summary>
public class S_MastersRanking
{
    public int iRoleID;
    public string strRoleName;
    public int iVotes;
    public int iRank;
    public int iHairColor;
    public int[] sSalonID;

    public int iLevel;

    public S_MastersRanking()
    {
        sSalonID = new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max];
        Init();
    }

    public void Init()
    {
        iRoleID = 0;
        strRoleName = string.Empty;
        iVotes = 0;
        iRank = 0;
        iHairColor = 0;
        iLevel = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
    }
}
