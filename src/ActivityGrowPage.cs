/*
 * Serves as the base for the grow-activity UI pages. Each page reports its EPage, a title and its
 * previous page, lists the GameObjects to fade when it is entered or exited, and offers
 * before/after enter/exit hooks. Titles and fade lists default to null and hooks do nothing;
 * subclasses override only what they need. The owning ActivityGrowUIManager is injected through
 * SetUIManaget.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ActivityGrowPage : MonoBehaviour
{
    [SerializeField]
    private ActivityGrowUIManager.EPage m_Page; public ActivityGrowUIManager.EPage page { get { return m_Page; } }
    protected ActivityGrowUIManager uiManager;

    public virtual string GetTitleString()
    {
        return null;
    }

    public virtual List<GameObject> GetGOsOnExitPageFadeOut()
    {
        return null;
    }
    public virtual List<GameObject> GetGOsOnExitPageFadeIn()
    {
        return null;
    }

    public virtual List<GameObject> GetGOsOnEnterPageFadeOut()
    {
        return null;
    }
    public virtual List<GameObject> GetGOsOnEnterPageFadeIn()
    {
        return null;
    }
    public abstract ActivityGrowUIManager.EPage GetPrevPage();

    /// <summary>
    /// uiManager stays null until this is called; ActivityGrowPage_Content checks it for null
    /// before changing pages.
    /// </summary>
    public void SetUIManaget(ActivityGrowUIManager uiManager)
    {
        this.uiManager = uiManager;
    }

    public virtual void BeforeEnter()
    {
    }
    public virtual void BeforeExit()
    {
    }
    public virtual void AfterEnter()
    {
    }
    public virtual void AfterExit()
    {
    }
}
