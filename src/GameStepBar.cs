/*
 * Shows progress as a column of step markers. SetMaxStep spaces the markers evenly between m_First
 * and m_Last, cloning m_First for the inner ones. SetStep then picks each marker's sprite by
 * comparing its index with the step reached. SetMaxStep must run first; otherwise SetStep only
 * shows the tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStepBar : MonoBehaviour {
	
	[SerializeField]
	private string m_StrNotYet;

	[SerializeField]
	private string m_StrAlready;
	
	[SerializeField]
	private UISprite m_First;
	
	[SerializeField]
	private UISprite m_Last;
	
	[SerializeField]
	private GameObject m_TimeTip;

	private List<UISprite> m_AllStepUI;

	public void SetMaxStep(int stepCount) {
		// Two or fewer steps leave m_AllStepUI unset.
		if( stepCount <= 2 ) {
			return;
		}
		
		if( m_First == null || m_Last == null ) {
			return;
		}
		
		m_AllStepUI = new List<UISprite>();
		
		// 最上到最下的距離
		float maxDistance = m_Last.transform.localPosition.y - m_First.transform.localPosition.y;
		// Example: m_First at y 0, m_Last at y 300 and 4 steps give a spacing of 100, with clones
		// at 100 and 200.
		float stepDistance = maxDistance / (stepCount - 1);

		// 第一個一定要有
		m_AllStepUI.Add(m_First);
	
		// 中間有可能是 0 個以上
		for( int i = 1; i < stepCount - 1; ++i ) {
			// 複製一個
			UISprite build = Instantiate(m_First) as UISprite;
			build.transform.parent = m_First.transform.parent;
			build.transform.localPosition = m_First.transform.localPosition + new Vector3(0, stepDistance * i, 0);
			build.transform.localScale = Vector3.one;

			m_AllStepUI.Add(build);
		}

		// 最後一個一定要有
		m_AllStepUI.Add(m_Last);

		// 由上排下來
		m_AllStepUI.Reverse();
	}

	//step: 達成的進度，從 1 開始算
	public void SetStep(int step, bool tip) {
		if( tip && m_TimeTip != null ) {
			m_TimeTip.SetActive(true);
		}
		
		if( m_AllStepUI == null ) {
			return;
		}
		
		for( int i = 0; i < m_AllStepUI.Count; ++i ) {
			if( m_AllStepUI[i] == null ) {
				continue;
			}
			
			// 是否達成
			if( i < step ) {
				m_AllStepUI[i].spriteName = m_StrNotYet;
			}
			// 還沒達成
			else {
				m_AllStepUI[i].spriteName = m_StrAlready;
			}
		}
	}
}
