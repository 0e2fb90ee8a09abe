/*
 * Fills the floor grid once on Start, with one cloned floor entry for each store record whose ID
 * is from 100 to 199. Each clone gets its store data and a floor number, and the grid lays all of
 * them out after the loop ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepartmentManager : MonoBehaviour
{
    public GameObject floorItem;
    public UIGrid floorGrid;
    public GameObject guiderPanel;

    private List<GameObject> floorList = new List<GameObject>();

    private bool initialDone;

	void Start ()
    {
        SetupFloor();
	}

    void OnEnable()
    {
        if (initialDone)
        {
        }
    }

    private void SetupFloor()
    {
        int endId = 199;
        int startId = 100;

        // IDs are scanned from high to low, so the entries are created in descending ID order, and
        // missing IDs are skipped.
        for (int i = endId; i >= startId; i--)
        {
            S_GoodsStore_Tmp store = GameDataDB.GoodsStoreDB.GetData(i);

            if (store == null) { continue; }

            GameObject item = Instantiate(floorItem) as GameObject;
            item.transform.parent = floorItem.transform.parent;
            item.transform.localScale = new Vector3(1, 1, 1);

            DepartmentFloorInfo floorInfo = item.GetComponent<DepartmentFloorInfo>();
            // The floor number is the last two digits of the ID plus one; for example, ID 105
            // gives floor 6.
            if (floorInfo != null) { floorInfo.SetFloorInfo(store.GetGUID(), i % 100 + 1); }

            floorList.Add(item);
            item.SetActive(true);
        }

        // Repositioning runs once, after every clone has been added under the grid.
        floorGrid.Reposition();

        initialDone = true;
    }
}
