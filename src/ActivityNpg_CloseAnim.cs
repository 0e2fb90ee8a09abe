/*
 * Shows the success object with the stored reward diamond amount, and hides disableGo on close.
 */
using UnityEngine;

public class ActivityNpg_CloseAnim : MonoBehaviour
{
    public GameObject disableGo;
    void Update()
    {
    }

    public void OnOpenBox()
    {
        if (ActivityNpgSys.instance != null)
        {
            ActivityNpgSys.instance.uiManager.NPGSuccess.SetActive(true);
            ActivityNpgSys.instance.uiManager.labelDiamond.text = ActivityNpgSys.instance.uiManager.iRewardDiamond.ToString();
        }
    }

    public void OnClose()
    {
        disableGo.SetActive(false);
    }
}
