/*
 * Shows a fraction as two labels plus a slider filled to their ratio, and logs the values it set.
 */
using UnityEngine;

/// <summary>
/// 進度條
/// </summary>
public class UI_SetupProgressBar : MonoBehaviour
{
	public enum ProgressType
	{
		None,
		ArtsExp
	}

	public ProgressType progressType;

	public UILabel molecularLabel;
    
    public UILabel denominatorLabel;
    
    public UISlider progressBar;
    
    public void SetProgressValue(int molecular, int denominator)
    {
        molecularLabel.text = molecular.ToString();
        denominatorLabel.text = denominator.ToString();
        // Both ints are cast to float so the ratio isn't truncated: 3 and 4 give 0.75.
        progressBar.value = (float)molecular / (float)denominator;
        
        SWDApplication.UniWarningDebug("SetProgressValue : " + molecular + " / " + denominator + " : " + progressBar.value);
    }
}
