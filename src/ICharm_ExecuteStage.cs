/*
 * Base for the playing-stage steps. Initialize stores the UI manager, which OnFirstMethod and the
 * subclasses then use. Update, pause and resume do nothing unless overridden, and pausing is
 * allowed by default.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ICharm_ExecuteStage : MonoBehaviour
{
    protected CharmUIManager uiManager;

    public CharmUIManager.EStage_Playing stageTtype
    {
        get;
        protected set;
    }

    public virtual void OnFirstMethod()
    {
        uiManager.SetSubject();
        // Needs Initialize to have run, and at least one subject after SetSubject, because
        // subjects[0] is read.
        SWDApplication.instance.avatarSystem.ChangeAnimation(
            uiManager.GetActionIndex(new List<int>(uiManager.subjects[0].action)));
    }

    public virtual void Initialize(CharmUIManager uiManager)
    {
        this.uiManager = uiManager;
    }

    public virtual void SystemUpdate()
    { }

    public virtual void Pause()
    { }
    public virtual void Resume()
    { }

    public virtual bool AllowPause()
    { return true; }

    public abstract void Execute(Callback onExecuted);
}
