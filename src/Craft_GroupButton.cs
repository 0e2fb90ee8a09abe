/*
 * Base class for a left-side group tab. A click asks CraftUIManager.SetGroupFocus to switch to
 * this tab's m_Group, and subclasses decide how focusing builds and returns the recipe list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 分類按鈕UI(左側)
/// </summary>
public abstract class Craft_GroupButton : MonoBehaviour {
    [SerializeField]
    public ENUM_CraftGroup m_Group;

    protected abstract void CollectRecipe();
    private CraftUIManager m_UIManager;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Initail(CraftUIManager ui)
    {
        m_UIManager = ui;
        // Initail leaves the tab unfocused with no callback.
        FocuceSwitch(false, null);
    }
    /// <summary>
    /// 焦點控制，方便令外取消或啟動（設置表現）
    /// </summary>
    /// <param name="iIsFocuce"></param>
    public abstract void FocuceSwitch(bool iIsFocuce, Action<List<CraftUIManager.BoxContent>> iCallback);
    /// <summary>
    /// 點擊物件
    /// </summary>
    private void OnClick()
    {
        if (m_UIManager != null)
        {
            m_UIManager.SetGroupFocus(m_Group);
        }
    }
}
