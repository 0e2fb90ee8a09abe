/*
 * Registers itself on Start as the user guide system's dress-up anchor.
 */
using UnityEngine;

public class DressUpMark : MonoBehaviour {

	void Start ()
	{
        SWDApplication.instance.userGuideSystem.dressUpMark = this;
	}
}
