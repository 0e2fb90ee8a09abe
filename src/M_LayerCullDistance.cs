/*
 * Sets per-layer cull distances on this camera; unlisted layers stay zero, meaning the far clip
 * plane.
 */
using UnityEngine;

public class M_LayerCullDistance : MonoBehaviour {
    // Use this for initialization
    void Start () {
        float[] distances = new float[32];        
        distances[11] = 25;
        distances[12] = 50;
        distances[13] = 100;
        camera.layerCullDistances = distances;
    }
}
