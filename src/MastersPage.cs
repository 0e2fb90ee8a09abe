/*
 * Base for pages identified by a MastersSystem.EPage value; subclasses must list the objects to
 * fade in and out and may override any of the empty lifecycle and transition hooks.
 */
using UnityEngine;

public abstract class MastersPage : MonoBehaviour
{
    [SerializeField]
    protected MastersSystem.EPage mPage;
    public MastersSystem.EPage page
    {
        get
        {
            return mPage;
        }
    }

    public virtual void MastersAwake()
    {

    }

    public virtual void MastersStart()
    {

    }

    public virtual void OnEnterPage(object obj)
    {

    }

    public virtual void EnterFinished(bool isReturn)
    {

    }

    public virtual void QuitFinished()
    {

    }

    public abstract GameObject[] GetFadeInGOs();

    public abstract GameObject[] GetFadeOutGOs();
}
