// Replaces the RenderQueueModifier add-on, which drew a particle effect in the render queue of an
// NGUI widget. Nothing is drawn here: it keeps the widget it follows.
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour
{
    public UIWidget m_target;
}
