/*
 * GreenIsTop and WhiteIsTop give one sprite the serialized top depth and the other the bottom
 * depth; ExecuteInEditMode lets Update-style editor playback apply the swap too.
 */
using UnityEngine;

/// <summary>
/// 切換綠白兩張圖的前後深度
/// </summary>
[ExecuteInEditMode]
public class Stopwatch106Event : MonoBehaviour
{
    [SerializeField]
    UISprite m_GreenSnacke;
    [SerializeField]
    UISprite m_WhiteSnacke;

    [SerializeField]
    int m_TopDepth;
    [SerializeField]
    int m_BottomDepth;

    public void GreenIsTop()
    {
        m_GreenSnacke.depth = m_TopDepth;
        m_WhiteSnacke.depth = m_BottomDepth;
    }

    public void WhiteIsTop()
    {
        m_GreenSnacke.depth = m_BottomDepth;
        m_WhiteSnacke.depth = m_TopDepth;
    }

}
