/*
 * Plays a list of Animation components, each after its own delay. With ExecuteInEditMode, Start
 * also runs in the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so that list entries show in the inspector and are saved with the component.
/// </summary>
[System.Serializable]
public class EffectsDelayTime {
	
	public Animation m_Effect;
	public float m_DelayTime;

    public EffectsDelayTime()
    {
	}
}

[ExecuteInEditMode]
public class M_EffectsTimeController : MonoBehaviour 
{
    public List<EffectsDelayTime> EffectList = new List<EffectsDelayTime>();

	// Use this for initialization
	void Start () 
	{
		// An empty list is filled with every child Animation at delay 0, but nothing is played on
		// this pass.
		if(EffectList.Count == 0){
			SetEffectList();
		}else{
			foreach(EffectsDelayTime effect in EffectList){
				// One coroutine per entry lets all the delays count down at the same time.
				StartCoroutine(PlayAnimation(effect));
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	void SetEffectList(){
		Animation[] animationEffect = GetComponentsInChildren<Animation>();
		
		foreach(Animation effect in animationEffect){
			EffectsDelayTime effectDelayTime = new EffectsDelayTime();
			effectDelayTime.m_Effect = effect;
			effectDelayTime.m_DelayTime = 0;
            
			EffectList.Add(effectDelayTime);
		}
	}

    IEnumerator PlayAnimation(EffectsDelayTime effectsDelayTime)
    {
        yield return new WaitForSeconds(effectsDelayTime.m_DelayTime);
        effectsDelayTime.m_Effect.Play();
    }

}
