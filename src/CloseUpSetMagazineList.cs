/*
 * Builds a grid of magazine buttons, one per close-up record, by cloning a template button. The
 * clones are laid out three per row in ascending GUID order. Each clone is given its GUID, and the
 * label shows the sum of the values the game-state script returns for those GUIDs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using JsonSlot_Package;

public class CloseUpSetMagazineList : MonoBehaviour {
    public UILabel totalMagazine;
    public GameObject magazineBtn;
    public Vector2 offset = new Vector2(0, 0);

    private void Start()
    {
        SetMagazineList();   // 設定雜誌列表
    }

    private void SetMagazineList()
    {
        // The dictionary is keyed by string, so it iterates in key-text order rather than GUID
        // order. The GUIDs are therefore collected and sorted numerically to fix the display
        // order.
        SortedDictionary<String, S_CloseUp_Tmp> CloseUpDB = GameDataDB.CloseUpDB.GetDataDictionary();

        List<int> SortGUID = new List<int>();
        int Position = 0;
        int count = 0;

        foreach (KeyValuePair<String, S_CloseUp_Tmp> p in CloseUpDB)
        {
            SortGUID.Add(p.Value.GetGUID());
        }

        SortGUID.Sort();

        for (int i = 0; i != SortGUID.Count; i++)
        {
            // Position counts the clones placed so far. Example: Position 4 gives column 1, row 1,
            // placed at the template position plus (1*offset.x, 1*offset.y).
            int x = Position % 3;
            int y = Position / 3;
            
            GameObject temp = Instantiate(magazineBtn) as GameObject;

            if(temp != null)
            {
                // Clones are activated explicitly, so they show even when the template is
                // inactive.
                temp.SetActive(true);
                temp.transform.parent = magazineBtn.transform.parent;
                temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                temp.transform.localPosition = new Vector3(magazineBtn.transform.localPosition.x + x * offset.x,
                                                           magazineBtn.transform.localPosition.y + y * offset.y,
                                                           magazineBtn.transform.localPosition.z);

                CloseUpMagazineIcon tempMagazine = temp.GetComponent<CloseUpMagazineIcon>();

                if(tempMagazine != null)
                {
                    tempMagazine.SetMagaGUID(SortGUID[i]);
                    // The total only includes GUIDs whose clone has a CloseUpMagazineIcon
                    // component.
                    count = count + SWDApplication.instance.gsScript.GetCloseUp(SortGUID[i]);
                }
                Position++;
            }
        }

        totalMagazine.text = count.ToString();
    }
}
