/// <summary>
///	報名目前期數美髮大賽的回應
/// </summary>
public class JSONPG_MtoC_RegistrationResult : JSONPG_ResultBase
{
	/// <summary>
	/// Carries only the common result fields.
	/// </summary>
	public JSONPG_MtoC_RegistrationResult()
	{
	}
}
