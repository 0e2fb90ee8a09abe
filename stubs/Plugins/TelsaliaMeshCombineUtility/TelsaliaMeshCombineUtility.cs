// Stands in for the TelsaliaMeshCombineUtility mesh combiner. Nothing is rendered here, so it is inert:
// Combine answers an empty Mesh.
using UnityEngine;

public class TelsaliaMeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        return new Mesh();
    }
}
