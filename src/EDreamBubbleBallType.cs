public enum EDreamBubbleBallType
{
	/// <summary>
	/// Score is 0, so default(EDreamBubbleBallType) gives Score.
	/// </summary>
	Score,
	Second,
	Props
}
