/*
 * Each frame, copies each target object's own active flag onto the object at the same index in the
 * paired array.
 */
using UnityEngine;

public class BehaviourListen : MonoBehaviour {

	[SerializeField]private GameObject[] targetGO;
	[SerializeField]private GameObject[] activeGO;

	// Update is called once per frame
	void Update () {
		if (targetGO == null)
			return;
		if (activeGO == null)
			return;
		for (int i=0;i<targetGO.Length;i++)
		{
			if (targetGO[i] == null)
				continue;
			// A target with no paired object ends the whole pass.
			if (activeGO.Length <= i)
				return;
			activeGO[i].SetActive(targetGO[i].activeSelf);
		}
	}
}
