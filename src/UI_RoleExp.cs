/*
 * Fills a bar with progress through the current role level. The fill is experience gained since
 * the previous level's table value, divided by the gap between that value and the current level's
 * value.
 */
using UnityEngine;

public class UI_RoleExp : MonoBehaviour
{
	[SerializeField]
	private UISprite m_UISprBar;

	private int m_CurrValue = int.MaxValue;

	private int GetValue()
	{
        return SWDApplication.instance.roleSystem.GetRole_ArtsExp() - GameDataDB.RoleLevelDB.GetData(SWDApplication.instance.roleSystem.GetRole_Level() - 1).Exp;
    }

	private void Update()
	{
		if (this.m_CurrValue == this.GetValue())
		{
			return;
		}
		this.m_CurrValue = this.GetValue();
        // Example: table Exp of 100 at level 2 and 250 at level 3, with the player at level 3 and
        // 160 experience, gives 60 / 150 = 0.4.
        float p = (float)this.m_CurrValue / (GameDataDB.RoleLevelDB.GetData(SWDApplication.instance.roleSystem.GetRole_Level()).Exp - GameDataDB.RoleLevelDB.GetData(SWDApplication.instance.roleSystem.GetRole_Level() - 1).Exp);
		this.SetPressureBar(p);
	}

	private void SetPressureBar(float p)
	{
		p = Mathf.Clamp01(p);
		if (this.m_UISprBar != null)
		{
			this.m_UISprBar.fillAmount = p;
		}
	}
}
