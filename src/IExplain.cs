/*
 * Base for explain panels; the popup manager picks one by its inspector-set group.
 */
using UnityEngine;

public abstract class IExplain : MonoBehaviour
{
    [SerializeField]
    protected ENUM_CraftGroup m_Group;
    public ENUM_CraftGroup group { get { return m_Group; } }

    public abstract void OpenUI(int GUID);
}
