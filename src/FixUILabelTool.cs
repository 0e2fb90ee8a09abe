/*
 * Registers itself on the shared temp data system at Start; Fix disables and then re-enables every
 * listed label within a single call.
 */
using UnityEngine;

public class FixUILabelTool : MonoBehaviour {

	public UILabel[] labels;
	
	// Use this for initialization
	void Start () {
		SWDApplication.instance.tempDataSystem.fixLabels = this;
	}

	public void Fix()
	{
		for(int i = 0 ; i < labels.Length ; i++)
		{
			labels[i].enabled = false;
		}
		for(int i = 0 ; i < labels.Length ; i++)
		{
			labels[i].enabled = true;
		}

	}
}
