/*
 * Registers this component as the global static instance on Awake and caches the MapTableSystem
 * found on this object or its children.
 */
using UnityEngine;

public class MapSystem : MonoBehaviour
{
    public static MapSystem instance { get; private set; }
    public MapTableSystem mapTableSystem { get; private set; }

    void Awake()
    {
        instance = this;
        Initialize();
    }

    void Initialize()
    {
        mapTableSystem = GetComponentInChildren<MapTableSystem>();
    }
}
