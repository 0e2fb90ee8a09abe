/// <summary>
/// Two dress-up kinds, DressUpOutFit and DressUpWear, with values zero and one.
/// </summary>
public enum DressUpType
{
	DressUpOutFit,
	DressUpWear
}
