/*
 * A button that turns the finalist newspaper up or down, depending on filpType. It then disables
 * its own collider for one second so repeated clicks are ignored.
 */
using UnityEngine;
using System.Collections;

public class CompetitionChangePage : MonoBehaviour {
    public enum PageFilp
    {
        Up,
        Down,
    }
    public PageFilp filpType;
    public CompetitionSetFinalistView viewSetting;

    void OnClick()
    {
        if(filpType == PageFilp.Up)
        {
            viewSetting.PageUpNewsPaper();
        }else if(filpType == PageFilp.Down)
        {
            viewSetting.PageDownNewsPaper();
        }
        SWDApplication.UniWarningDebug("Change page : " + filpType);
        // Requires a BoxCollider on this object; CoolDownButton re-enables it after one second.
        GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(CoolDownButton());
    }
    IEnumerator CoolDownButton()
    {
        yield return new WaitForSeconds(1.0f);
        GetComponent<BoxCollider>().enabled = true;
    }
}
