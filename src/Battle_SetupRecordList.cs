using UnityEngine;

/// <summary>
/// 競技場對戰紀錄列表: 每筆紀錄複製一個 listItem, 在其 "Name", "Rank", "Time" 標籤填入對手、變化後排名與經過時間
/// </summary>
public class Battle_SetupRecordList : MonoBehaviour
{
    [SerializeField]
    GameObject listItem;

    [SerializeField]
    UIGrid grid;

    public void CreateRecordList(S_BattleRecord[] records)
    {
        if (records == null || listItem == null)
            return;

        for (int i = 0; i < records.Length; i++)
        {
            GameObject item = UnityEngine.Object.Instantiate(listItem) as GameObject;
            item.transform.parent = listItem.transform.parent;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.name = "Record" + i.ToString();
            item.SetActive(true);

            SetLabel(item, "Name", records[i].strTargetName);
            SetLabel(item, "Rank", SentenceManager.GetSystemSentence(16001) + records[i].iNewRank);
            SetLabel(item, "Time", SWDApplication.instance.battleSystem.CalEventTime(records[i].iEventTime));
        }
        listItem.SetActive(false);

        if (grid != null)
            grid.Reposition();
    }

    private void SetLabel(GameObject item, string childName, string text)
    {
        Transform child = item.transform.Find(childName);
        if (child == null)
            return;
        UILabel label = child.GetComponent<UILabel>();
        if (label != null)
            label.text = text;
    }
}
