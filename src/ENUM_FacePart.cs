/// <summary>
/// Lists six face parts, from HairFront at 0 through Mouth at 5.
/// </summary>
public enum ENUM_FacePart
{
    ENUM_FacePart_HairFront,
    ENUM_FacePart_HairBack,
    ENUM_FacePart_Head,//眉
    ENUM_FacePart_Eyes,
    ENUM_FacePart_Blush,
    ENUM_FacePart_Mouth,
};
