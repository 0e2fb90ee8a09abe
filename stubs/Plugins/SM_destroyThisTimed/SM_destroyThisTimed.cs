// Replaces the SM_destroyThisTimed effect script: destroys its object destroyTime seconds after it starts.
using UnityEngine;

public class SM_destroyThisTimed : MonoBehaviour
{
    public float destroyTime = 5f;

    private void Start()
    {
        Destroy(gameObject, destroyTime);
    }
}
