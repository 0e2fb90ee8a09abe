/*
 * Keeps one GUID list per sub-type index and returns a random GUID from a chosen list. The
 * constructor fixes how many lists there are; an out-of-range index is ignored when adding and
 * answered with 0 when reading.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 依類型分組存放的主題清單
/// </summary>
public class S_TopicTypeList
{
    /// <summary>
    /// 存放指定類型的所有GUID
    /// </summary> 
    public List<int>[] sTopicTypeGUID;


    /// <summary>
    /// 建構子,依類型數量初始化陣列
    /// </summary>
    public S_TopicTypeList(int subTypeLength)
    {
        sTopicTypeGUID = new List<int>[subTypeLength];

        for (int i = 0; i < sTopicTypeGUID.Length; i++)
        {
            sTopicTypeGUID[i] = new List<int>();
        }

        Init();
    }


    /// <summary>
    /// Init,初始化陣列內容
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < sTopicTypeGUID.Length; i++)
        {
            sTopicTypeGUID[i].Clear();
        }
    }


    /// <summary>
    /// 加資料
    /// </summary>
    /// <param name="subType">加入的類型</param>
    /// <param name="GUID">真正要加入的GUID</param>
    public void AddData(int subType, int GUID)
    {
        // Indexes outside 0 to length minus one are dropped silently. Duplicates are kept, so a
        // GUID added twice is twice as likely to be drawn.
        if (subType < 0 || subType >= sTopicTypeGUID.Length)
        {
            return;
        }

        sTopicTypeGUID[subType].Add(GUID);
    }


    /// <summary>
    /// 亂數取得指定類型的GUID
    /// </summary>
    /// <param name="subType">指定類型</param>
    /// <returns>回傳指定類型的GUID</returns>
    public int RandomData(int subType)
    {
        if (subType < 0 || subType >= sTopicTypeGUID.Length)
        {
            return 0;
        }

        int maxLength = sTopicTypeGUID[subType].Count;
        if (maxLength == 0)
        {
            return 0;
        }
        // Random.Range with int arguments excludes the upper bound, so a list of 3 gives index 0,
        // 1 or 2.
        int randomIndex = Random.Range(0, maxLength);

        return sTopicTypeGUID[subType][randomIndex];
    }

}
