/*
 * One percent bar: input is clamped to 0–100 and the slider is set to that fraction. The number
 * label is always shown for partial values, and for 0 or 100 only when numberSw is true.
 */
using UnityEngine;

public class StrengthenUI_StageBar : MonoBehaviour 
{
    [SerializeField]
    private UISlider uiSld;

    [SerializeField]
    private GameObject uiPercentGO;

    public void SetPercent(int precent, bool numberSw = false)
    {
        precent = Mathf.Clamp(precent, 0, 100);

        if(uiPercentGO != null)
        {
			if(precent == 0 || precent == 100)
			{
				uiPercentGO.SetActive(numberSw);
			}else
			{
				uiPercentGO.SetActive(true);
			}
        }
        
        if(uiSld != null)
        {
            // For example, 40 sets the slider value to 0.4.
            uiSld.value = precent / 100.0f;
        }
    }
}
