// Replaces the InfiniteListPopulator NGUI add-on: a list of data items and section headers laid out in
// rows of cellHeight under table, showing up to poolSize rows from a start row; a subclass fills each
// row it makes.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
    public Transform table;
    public GameObject itemPrefab;
    public GameObject sectionPrefab;
    public float cellHeight = 50f;
    public int poolSize = 10;

    private ArrayList mDataList = new ArrayList();
    private List<GameObject> mRows = new List<GameObject>();

    // sectionsIndices: the data indexes before which a section header row goes.
    public void InitTableView(ArrayList inDataList, List<int> sectionsIndices, int inStartIndex)
    {
        mDataList = inDataList;
        foreach (GameObject row in mRows)
            Destroy(row);
        mRows.Clear();

        // Rows in order: -(s + 1) for section s, the data index for an item.
        List<int> rows = new List<int>();
        for (int i = 0; i < mDataList.Count; i++)
        {
            if (sectionsIndices != null)
                for (int s = 0; s < sectionsIndices.Count; s++)
                    if (sectionsIndices[s] == i)
                        rows.Add(-(s + 1));
            rows.Add(i);
        }

        Transform parent = table != null ? table : transform;
        for (int r = Mathf.Max(inStartIndex, 0); r < rows.Count && r < inStartIndex + poolSize; r++)
        {
            bool isSection = rows[r] < 0;
            GameObject prefab = isSection ? sectionPrefab : itemPrefab;
            if (prefab == null)
                continue;
            GameObject row = Instantiate(prefab) as GameObject;
            row.transform.parent = parent;
            row.transform.localPosition = new Vector3(0f, -(r - inStartIndex) * cellHeight, 0f);
            row.transform.localScale = Vector3.one;
            row.SetActive(true);
            mRows.Add(row);
            if (isSection)
                PopulateListSectionWithIndex(row.transform, -rows[r] - 1);
            else
                PopulateListItemWithIndex(row.transform, rows[r]);
        }
    }

    public object GetItem(int index)
    {
        return index >= 0 && index < mDataList.Count ? mDataList[index] : null;
    }

    protected virtual void PopulateListItemWithIndex(Transform item, int dataIndex)
    {
    }

    protected virtual void PopulateListSectionWithIndex(Transform item, int index)
    {
    }
}
