/// <summary>
/// Nine stage types numbered zero to eight, with OnslaughtBubble as default zero.
/// </summary>
public enum EGameStageType
{
	OnslaughtBubble,
	FreefallBubble,
	BubbleCrush,
	RiseHigher,
	Remember,
	BoneCollector,
	Coherent,
	VolcanicEruptions,
	Tantoutannao
}
