/*
 * Holds named lists of points for movement, node and spawn paths, which Initial replaces
 * wholesale, and can draw the movement path in the scene view. GetPathList returns the stored list
 * itself, not a copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPathData : MonoBehaviour
{
    // 移動路線
    public List<Vector3> m_Path;
    // 科技點路線
    public List<Vector3> m_Node;
    // 出生點路線
    public List<Vector3> m_Born;

    [SerializeField]
    private string m_DataName;
    [SerializeField]
    private bool m_IsShowLine;

    public void Initial(List<Vector3> iPath, List<Vector3> iNodePath, List<Vector3> iBornPath, string iName)
    {
        m_Path = iPath;
        m_Node = iNodePath;
        m_Born = iBornPath;
        m_DataName = iName;
    }

    public string GetDataName()
    {
        return m_DataName;
    }

    public List<Vector3> GetPathList()
    {
        return m_Path;
    }

    /// <summary>
    /// With m_IsShowLine on, each pair of neighbouring points becomes a green segment with z
    /// flattened to 0, so four points draw three segments.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (!m_IsShowLine)
            return;

        if (m_Path == null || m_Path.Count == 0)
            return;

        for (int i = 0; i < m_Path.Count; i++)
        {
            if (i + 1 < m_Path.Count)
            {
                Vector3 _OriginPos = new Vector3(m_Path[i].x, m_Path[i].y, 0);
                Vector3 _EndPos = new Vector3(m_Path[i + 1].x, m_Path[i + 1].y, 0);

                Debug.DrawLine(_OriginPos, _EndPos, Color.green);
            }
        }
    }
}
