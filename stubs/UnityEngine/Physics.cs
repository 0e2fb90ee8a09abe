// Stands in for the Unity engine: colliders, rigidbodies and physics queries. No physics runs: components keep
// the values set on them and queries find nothing.
namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public partial class MeshCollider : Collider { }

    public partial class CharacterController : Collider { }

    public partial class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public partial struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static partial class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }

        /// <summary>
        /// Nothing is ever hit here: hitInfo stays default and the result is false. Unity instead
        /// reports the first collider on the segment within layerMask.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default;
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
    }
}
