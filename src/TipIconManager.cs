/*
 * On enable, collects the tweens of child tip icons, inactive ones included, whose IsTip is true
 * at that moment. It then cycles through them, showing one at a time. Each shown icon stays for
 * twice its tween's delay plus duration, and then all are hidden and the next is shown. Disabling
 * hides them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipIconManager : MonoBehaviour {
	private List<UITweener> m_AllTipTweens;
	private int m_NextIndex;
	private float m_WaitSec;
	// Use this for initialization
	void OnEnable () {
		m_NextIndex = 0;
		m_WaitSec = -1;
		m_AllTipTweens = Collect();
	}

	void OnDisable () {
		Close();
	}

	private List<UITweener> Collect()
	{
		ITipIcon[] ary_TipIcon = GetComponentsInChildren<ITipIcon>(true);
		List<UITweener> all = new List<UITweener>();
		for(int i = 0;i<ary_TipIcon.Length;i++)
		{
			if(!ary_TipIcon[i].IsTip())
			{
				continue;
			}
			if(ary_TipIcon[i].GetTween() == null)
			{
				continue;
			}
			all.Add(ary_TipIcon[i].GetTween());
		}
		return all;
	}
	// Update is called once per frame
	void Update () {
		if(m_AllTipTweens == null || m_AllTipTweens.Count == 0)
		{
			return;
		}
		if(m_WaitSec > 0)
		{
			m_WaitSec -= Time.deltaTime;
			return;
		}
		Close();

		UITweener play = m_AllTipTweens[m_NextIndex];
		// For example, a delay of 0.5 and a duration of 1 keeps that icon up for 3 seconds.
		m_WaitSec = (play.delay+play.duration)*2;
		play.ResetToBeginning();
		play.tweenFactor = 0;
		m_NextIndex++;
		if(m_NextIndex > (m_AllTipTweens.Count-1))
		{
			m_NextIndex = 0;
		}
		play.gameObject.SetActive(true);
	}
	private void Close()
	{
		for(int i = 0;i<m_AllTipTweens.Count;i++)
		{
			m_AllTipTweens[i].gameObject.SetActive(false);
		}
	}
}
