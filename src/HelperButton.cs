/*
 * Opens the helper matching a serialized identifier through HelperManager.OpenHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelperButton : MonoBehaviour
{
    /// <summary>
    /// Set per instance in the Inspector; defaults to 0.
    /// </summary>
    [SerializeField]
    private int m_GUID = 0;

    #region EventHandles
    private void OnClick()
    {
        HelperManager.OpenHelper(m_GUID);
    }
    #endregion
}
