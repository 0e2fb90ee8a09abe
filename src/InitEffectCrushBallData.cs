/*
 * Plain data holder for an effect ball's position, kind and round.
 */
using UnityEngine;

public class InitEffectCrushBallData
{
    public Vector2 position { get; set; }
    public EBubbleCrushKind kind { get; set; }
    public int round { get; set; }
}
