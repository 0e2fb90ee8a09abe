/*
 * Base for the memories pages. Subclasses override Initial and ResetData, which the manager calls
 * when a page is shown or left.
 */
using UnityEngine;

public abstract class NewCGMemoriesPage : MonoBehaviour
{
    /// <summary>
    /// Values double as indices into the manager's page array.
    /// </summary>
    public enum ChapterStatusype
    {
        // 主页
        Main = 0,
        // 场景片段页
        Section,
        // 场景查看页
        Detall,
        // 事件条件查看页
        EventCondition,

        Max,
    }

    [SerializeField]
    protected ChapterStatusype e_Chapterype;  // 本页面的枚举类型;
    [SerializeField]
    protected NewCGMemoriesManage m_UIManage;  // 管理类;

    public virtual void Initial()
    {
        // 该方法只是为了继承;
    }

    public virtual void ResetData()
    {
        // 该方法只是为了继承;
    }

    // 改变页面;
    public void OnClickToChangePage(ChapterStatusype ieType)
    {
        m_UIManage.OnChangePage(ieType);
    }
}
