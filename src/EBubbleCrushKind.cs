/// <summary>
/// Bubble crush kinds, where NULL is the zero default ahead of three others.
/// </summary>
public enum EBubbleCrushKind
{
	NULL,
	ColorBall,
	P_EffectVall,
	N_EffectVall
}
