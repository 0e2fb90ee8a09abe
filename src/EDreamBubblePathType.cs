/// <summary>
/// Three path kinds, CameraPath, Transfrom and RandomPosition, numbered zero through two.
/// </summary>
public enum EDreamBubblePathType
{
	CameraPath,
	Transfrom,
	RandomPosition
}
