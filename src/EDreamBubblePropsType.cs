/// <summary>
/// Three prop kinds, Hammer, Freeze and Goldfinger, numbered zero through two.
/// </summary>
public enum EDreamBubblePropsType
{
	Hammer,
	Freeze,
	Goldfinger
}
