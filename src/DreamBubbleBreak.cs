/*
 * Shows a damage value and, when needed, a combo count on a bubble-break effect, and destroys its
 * own object when OnFinished is called.
 */
using UnityEngine;

/// <summary>
/// 夢幻泡泡破掉
/// </summary>
public class DreamBubbleBreak : MonoBehaviour
{
    [SerializeField]
    private UILabel uiLabDamageValue;
    [SerializeField]
    private UILabel[] uiLabCombos;

    /// <summary>
    /// 播放完
    /// </summary>
    public void OnFinished()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 設置傷害
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="times"></param>
    public void SetDamage(int damage, int times = 0, bool alwaysShow = false)
    {
        if (uiLabDamageValue != null)
            uiLabDamageValue.text = damage.ToString();
        if (uiLabCombos != null && uiLabCombos.Length >= 2)
        {
            // The combo labels need at least two entries, and both appear only for more than one
            // hit or when alwaysShow is set; only the first receives the count.
            if (times > 1 || alwaysShow)
            {
                uiLabCombos[0].gameObject.SetActive(true);
                uiLabCombos[1].gameObject.SetActive(true);
                uiLabCombos[0].text = times.ToString();
            }
            else
            {
                uiLabCombos[0].gameObject.SetActive(false);
                uiLabCombos[1].gameObject.SetActive(false);
            }
        }
    }
}
