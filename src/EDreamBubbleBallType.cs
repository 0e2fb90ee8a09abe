public enum EDreamBubbleBallType
{
	/// <summary>
	/// Score is 0, so default(EDreamBubbleBallType) gives Score.
	/// </summary>
	Score,
	Second,
	Props,
	/// <summary>
	/// BubbleCrush 的一般泡泡, 同 Score (預設值)
	/// </summary>
	ColorBall = Score,
}
