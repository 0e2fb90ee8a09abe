// Stands in for the Unity engine: ParticleSystem. No particles are emitted; it keeps the values set on it.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public float startDelay;
        public float startLifetime = 5f;
    }
}
