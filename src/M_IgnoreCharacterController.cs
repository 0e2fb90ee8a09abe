/*
 * On start, makes every child collider a layer-8 trigger that physics ignores against this
 * object's CharacterController.
 */
using UnityEngine;
public class M_IgnoreCharacterController : MonoBehaviour {

    private CharacterController controller;
    private Collider[] colliders;
	
	void Start()
    {
        controller = GetComponent<CharacterController>();
        colliders = GetComponentsInChildren<Collider>();

        foreach (Collider col in colliders)
        {
            col.isTrigger = true;
            col.gameObject.layer = 8;
            
            if (col.enabled == false) { continue; }
            // The array includes this object's own colliders, so the controller's collider is
            // skipped here.
            if (col != controller.collider)
            {
                Physics.IgnoreCollision(col, controller.collider);
            }
        }
	}
}
