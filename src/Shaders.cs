/*
 * Component that only exposes a public, serialized array of Shader references.
 */
using UnityEngine;

public class Shaders : MonoBehaviour {
    public Shader[] list;
}
