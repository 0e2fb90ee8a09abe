/*
 * Describes one preset ball: its column and row, kind and timer.
 */
using UnityEngine;

public class InitEffectLineBallData
{
    public Vector2 position { get; set; }

    public EBubbleCrushKind kind { get; set; }

    public float time { get; set; }
}
