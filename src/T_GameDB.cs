/*
 * Stores the rows of one table in a SortedDictionary keyed by each row's GUID as a string. It
 * offers lookup by int GUID and a cursor that walks the values in key order. Adding rows or
 * clearing drops the cursor, so the next ordered read starts from the first row.
 */
using System.Collections.Generic;

/// <summary>
/// T_GameDB.cs
/// 一個 DBF 表格的容器: 以 GUID 字串為鍵存放資料,並提供依序讀取的游標
/// </summary>
public class T_GameDB<T>
{
    /// <summary>
    /// Keys are compared as strings, so GUIDs 9, 10 and 100 come out in the order 10, 100, 9.
    /// </summary>
    private SortedDictionary<string, T> m_Data = new SortedDictionary<string, T>();
    private IEnumerator<T> m_Order = null;

    public T GetData(int GUID)
    {
        T data;
        m_Data.TryGetValue(GUID.ToString(), out data);
        return data;
    }

    public int GetDataSize()
    {
        return m_Data.Count;
    }

    /// <summary>
    /// 游標回到第一筆
    /// </summary>
    public void ResetByOrder()
    {
        m_Order = m_Data.Values.GetEnumerator();
    }

    /// <summary>
    /// 依鍵的順序取下一筆,讀完後回傳 null
    /// </summary>
    public T GetDataByOrder()
    {
        if (m_Order == null)
            ResetByOrder();
        if (m_Order.MoveNext())
            return m_Order.Current;
        // Past the last row, every call returns default(T) until ResetByOrder, AddDataFromList or
        // Clear.
        return default(T);
    }

    public SortedDictionary<string, T> GetDataDictionary()
    {
        return m_Data;
    }

    public void Clear()
    {
        m_Data.Clear();
        m_Order = null;
    }

    /// <summary>
    /// 以每筆資料的 GUID 為鍵加入,同一 GUID 後者覆蓋前者
    /// </summary>
    public void AddDataFromList(List<T> DataList)
    {
        foreach (T data in DataList)
        {
            // Items that do not implement I_BaseDBF are skipped.
            I_BaseDBF baseDB = data as I_BaseDBF;
            if (baseDB != null)
                m_Data[baseDB.GetGUID().ToString()] = data;
        }
        // An enumerator taken before the dictionary changed would throw on MoveNext, so it is
        // dropped.
        m_Order = null;
    }
}
