/*
 * Serves as the empty page of the grow UI. Entering it fades in a new list copied from the
 * entrance button's DisableGOs and fades out the shared background and button; its previous page
 * is Null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityGrowPage_Null : ActivityGrowPage
{

    [SerializeField]
    private GameObject m_PublicBGGO;
    [SerializeField]
    private GameObject m_PublicButtonGO;
    public override ActivityGrowUIManager.EPage GetPrevPage()
    {
        return ActivityGrowUIManager.EPage.Null;
    }
    public override List<GameObject> GetGOsOnEnterPageFadeIn()
    {
        return new List<GameObject>(SWDApplication.instance.activitySystem.entranceButton.DisableGOs);
    }
    public override List<GameObject> GetGOsOnEnterPageFadeOut()
    {
        return new List<GameObject>() { m_PublicBGGO, m_PublicButtonGO };
    }
}
