/*
 * Shows the award-cup shelf. It first sets the total award count label, then groups award-type
 * GUIDs from the award-type table by their group number and sorts each group ascending. It lays
 * each group out three per row by cloning a template row object. Rows are stacked one YOffset step
 * apart, counting across all groups, and each row is handed to a CompetitionAwardCupIcon. At home
 * the icon gets only the GUIDs; when visiting, it also gets the visited target's award data, which
 * also feeds the total.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompetitionSetAwardCupView : MonoBehaviour {
    public GameObject awardObject;

    public UILabel awardQuantity;
    /// <summary>
    /// Only group numbers 0 to AwardTypeCount-1 are scanned, so award types whose group lies
    /// outside that range get no row.
    /// </summary>
    private int AwardTypeCount = 17;
    private List<List<int>> awardList = new List<List<int>>();
    public float YOffset = -220.0f;

    // Use this for initialization
    void Start() {
        SetupAwardCupView();
    }

    private void SetupAwardCupView() {
        if (SWDApplication.instance.awardsSystem.isHome) {
            awardQuantity.text = SWDApplication.instance.roleSystem.TotalAwardsData().ToString();
        } else {
            // When visiting, the total is the sum of iCount over every entry in the target's award
            // data.
            int iOwnAward = 0;
            Dictionary<int, S_AwardsData> sAwards = VisitManager.instance.sTargetAwardsData;
            foreach(S_AwardsData award in sAwards.Values) {
                iOwnAward = iOwnAward + award.iCount;
            }
            awardQuantity.text = iOwnAward.ToString();
        }

        SortedDictionary<string, S_ArtsAwardsType_Tmp> sAwardTypeList = GameDataDB.ArtsAwardsTypeDB.GetDataDictionary();
        for(int i=0;i<AwardTypeCount;i++) {
            List<int> iTypeList = new List<int>();
            foreach (KeyValuePair <string,S_ArtsAwardsType_Tmp> item in sAwardTypeList)
            {
                if (item.Value.AwardsGroup == i) {
                    iTypeList.Add(item.Value.GetGUID());
                }
            }

            // Selection sort, ascending: slot j takes the smallest GUID from j onward and swaps
            // with where it was found, e.g. 5,2,9 becomes 2,5,9 on the first pass.
            for(int j = 0; j < iTypeList.Count;j++){
                int iVal = iTypeList[j];
                int iInsertIndex = 0;
                for (int k = j + 1; k < iTypeList.Count; k++)
                {
                    if (iTypeList[k] < iVal)
                    {
                        iVal = iTypeList[k];
                        iInsertIndex = k;
                    }
                }

                if (iTypeList[j] != iVal)
                {
                    int iSwap = iTypeList[j];
                    iTypeList[j] = iVal;
                    iTypeList[iInsertIndex] = iSwap;
                }
            }
            awardList.Add(iTypeList);
        }

        int iTypeIndex = 0;
        for (int i = 0; i < awardList.Count; i++) {
            List<int> iType = awardList[i];
            // Rows per group are the count divided by three, rounded up: 7 GUIDs give 2 full rows
            // plus one more, 3 rows; an empty group gives none.
            int iIndex = iType.Count / 3;
            int iRemain = iType.Count % 3;
            if (iRemain > 0) {
                iIndex++;
            }

            for (int j = 0; j < iIndex; j++) {
                // Slots past the end of the group stay 0, so the last row of 7 GUIDs is [g7, 0,
                // 0].
                int[] iAwardType = new int[3];
                int iIndexCheck = 0 + j * 3;
                if (iIndexCheck < iType.Count)
                {
                    iAwardType[0] = iType[iIndexCheck];
                }
                iIndexCheck++;
                if (iIndexCheck < iType.Count)
                {
                    iAwardType[1] = iType[iIndexCheck];
                }
                iIndexCheck++;
                if (iIndexCheck < iType.Count)
                {
                    iAwardType[2] = iType[iIndexCheck];
                }

                GameObject oAwardCup = Instantiate(awardObject) as GameObject;
                if (oAwardCup != null) {
                    oAwardCup.SetActive(true);
                    oAwardCup.transform.parent = awardObject.transform.parent;
                    oAwardCup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    oAwardCup.transform.localPosition = new Vector3(awardObject.transform.localPosition.x,
                        awardObject.transform.localPosition.y + iTypeIndex * YOffset,
                        awardObject.transform.localPosition.z);
                    CompetitionAwardCupIcon oCupIcon = oAwardCup.GetComponent<CompetitionAwardCupIcon>();
                    if (oCupIcon != null)
                    {
						if (SWDApplication.instance.awardsSystem.isHome) {
							oCupIcon.SetAwardCupGUID (iAwardType);
						} else {
							oCupIcon.SetAwardCupGUID (iAwardType, VisitManager.instance.sTargetAwardsData);
						}
                    }

                    // Counted only when the clone exists, so the vertical offset follows placed
                    // rows across all groups.
                    iTypeIndex++;
                }

            }
        }
    }

}
