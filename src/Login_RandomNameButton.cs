/*
 * Fills the name input with a random role name whenever it is enabled or clicked.
 */
using UnityEngine;

public class Login_RandomNameButton : MonoBehaviour {

	[SerializeField]
	private UIInput m_UIName = null;

	void OnEnable()
	{
		OnClick();
	}

	void OnClick()
	{
		ChangeName();
	}

	void ChangeName()
	{
		if(m_UIName != null)
		{
			// Tries at most five names and keeps the first without illegal characters; if all five
			// fail, the input stays unchanged.
			for(int i = 0; i < 5; i++)
			{
				string randomName = SWDApplication.instance.RandomRoleName();
				if(!SWDApplication.instance.roleSystem.CheckIllegalCharacter(randomName))
				{
					m_UIName.value = randomName;
					return;
				}
			}
		}
	}
}
