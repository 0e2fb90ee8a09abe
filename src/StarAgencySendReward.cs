/*
 * Holds serialized references for a reward panel, covering personal and company reward sprites and
 * labels, close and claim buttons, and a root object, plus lists for reward sprites and methods
 * for layout, creation, claiming and closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarAgencySendReward : MonoBehaviour {
	[SerializeField] private UISprite m_PersonalReward;
	[SerializeField] private UISprite m_CompanyReward;
	[SerializeField] private GameObject m_CloseButton;
	[SerializeField] private GameObject m_GetRewardButton;
	[SerializeField] private UILabel m_PresonalString;
	[SerializeField] private UILabel m_CompanyString;
	[SerializeField] private GameObject m_UI;

	private List<UISprite> m_PersonalRewards;
	private List<UISprite> m_CompanyRewards;

	private void Enable() {
	}

	private void PersonalRewardLayout() {
	}

	private void CompnayRewardLayout() {
	}

	private void CreatePersonalReward() {
	}

	private void CreateCompanyReward() {
	}

	public void GetReward() {
	}

	public void CloseUIBackLobby() {
	}
}
