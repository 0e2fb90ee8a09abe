/*
 * Start reads suit getFurnitureRweard from FurnitureSuitDB and keeps its RewardGUID and Flag. A
 * click passes listNumber and the flag to s_furSuitItemList, then requests that suit's reward from
 * JsonSlot_Furniture.
 */
using UnityEngine;

public class UI_FurnitureReward : MonoBehaviour {
    [SerializeField]
    private UI_SetFurnitureSuitItemList s_furSuitItemList;

    [SerializeField]
    private int getRweardNumber;

    [SerializeField]
    private int flagNumber;

    public int getFurnitureRweard;
    public int listNumber = 0;
 
    public void Start()
    {
        S_FurnitureSuit_Tmp fursuit = GameDataDB.FurnitureSuitDB.GetData(getFurnitureRweard);
        getRweardNumber = fursuit.RewardGUID;
        flagNumber = fursuit.Flag;
    }

    public void OnClick()
    {
        s_furSuitItemList.listNumber = listNumber;
        s_furSuitItemList.flagNumber = flagNumber;
        JsonSlot_Furniture.FurnitureSuitReward(getFurnitureRweard);
    }
}
