/*
 * On every enable, registers this object and its dress-up type with the wardrobe system.
 */
using UnityEngine;

public class WardrobeAddDressUp : MonoBehaviour {

    public DressUpType dressUpType;

    void OnEnable()
    {
        SWDApplication.instance.wardrobeSystem.AddDresUpUI(this.gameObject, dressUpType);
    }
}
