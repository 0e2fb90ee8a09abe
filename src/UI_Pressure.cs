/*
 * Fills a bar with the player's pressure as a fraction of its maximum. It runs one warning tween,
 * chosen by the highest threshold reached, and does this work only when the pressure value
 * changes.
 */
using System;
using UnityEngine;

public class UI_Pressure : MonoBehaviour
{
	[Serializable]
	public class Threshold
	{
		[SerializeField]
		private UITweener m_Tween;

		[SerializeField]
		private float m_Threshold = 0.5f;

		public UITweener tween
		{
			get
			{
				return this.m_Tween;
			}
		}

		public float threshold
		{
			get
			{
				return this.m_Threshold;
			}
		}
	}

	[SerializeField]
	private UISprite m_UISprBar;

	[SerializeField]
	private UI_Pressure.Threshold[] m_Threshold;

	private int m_CurrValue = int.MaxValue;

	private int GetValue()
	{
		return SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);
	}

	private void Update()
	{
		if (this.m_CurrValue == this.GetValue())
		{
			return;
		}
		this.m_CurrValue = this.GetValue();
		float p = (float)this.m_CurrValue / (float)SWDApplication.instance.roleSystem.GetMaxAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);
		this.SetPressureBar(p);
	}

	private void SetPressureBar(float p)
	{
		if (this.m_Threshold.Length > 0)
		{
			// All tweens stop first, so at most one is running afterwards.
			for (int i = this.m_Threshold.Length - 1; i >= 0; i--)
			{
				this.m_Threshold[i].tween.enabled = false;
			}
			bool thresholdReached = false;
			// The scan runs from the last entry down and enables the first one whose threshold p
			// reaches. With thresholds 0.3 and 0.6 and p = 0.7, only the 0.6 tween runs.
			for (int j = this.m_Threshold.Length - 1; j >= 0; j--)
			{
				if (p >= this.m_Threshold[j].threshold)
				{
					thresholdReached = true;
					this.m_Threshold[j].tween.enabled = true;
					break;
				}
			}
			if (!thresholdReached)
			{
				// When p is below every threshold, the first entry's tween is read as a TweenColor
				// and its colour is put back to its start value.
				TweenColor tweenColor = this.m_Threshold[0].tween as TweenColor;
				tweenColor.SetCurrentValueToStart();
			}
		}
		// Thresholds are compared against the unclamped ratio; only the fill amount is held within
		// 0 to 1.
		p = Mathf.Clamp01(p);
		if (this.m_UISprBar != null)
		{
			this.m_UISprBar.fillAmount = p;
		}
	}
}
