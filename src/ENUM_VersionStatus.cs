/// <summary>
/// Version statuses Same, UnderReview, Older and Newer, numbered 0 to 3.
/// </summary>
public enum ENUM_VersionStatus
{
    ENUM_VersionStatus_Same = 0,
    ENUM_VersionStatus_UnderReview = 1,
    ENUM_VersionStatus_Older = 2,
    ENUM_VersionStatus_Newer = 3,
}
