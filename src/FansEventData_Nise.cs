/// <summary>
/// Holds one owned fan mail's template GUID and whether it has been promised.
/// </summary>
public class FansEventData_Nise
{
    public int GUID;
    public bool isPromise;
}
