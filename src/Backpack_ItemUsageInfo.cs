using UnityEngine;

/// <summary>
/// 道具使用後的數量顯示
/// </summary>
public class Backpack_ItemUsageInfo : MonoBehaviour
{
    /// <summary>
    /// 顯示原數量的
    /// </summary>
    [SerializeField]
    UILabel m_NowValue = null;
    /// <summary>
    /// 顯示增加數量的
    /// </summary>
    [SerializeField]
    UILabel m_AddValue = null;
    /// <summary>
    /// 顯示道具使用後的數量
    /// </summary>
    [SerializeField]
    UILabel m_FinalValue = null;
    /// <summary>
    /// 顯示道具類型的
    /// </summary>
    [SerializeField]
    UILabel m_TypeString = null;

    /// <summary>
    /// 比較特別的動畫，在計算出數值後播放
    /// </summary>
    [SerializeField]
    Animation m_Animation = null;

    /// <summary>
    /// 動畫名稱
    /// </summary>
    [SerializeField]
    string m_AnimationName = "ScaleLabel";

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="iNowValue"></param>
    /// <param name="iAddValue"></param>
    /// <param name="iFinalValue"></param>
    /// <param name="iTypeString"></param>
    public void Initial(string iNowValue, string iAddValue, string iFinalValue, string iTypeString, Color iAddColor, Color iFinalColor)
    {
        // The caller supplies all three numbers already formatted; this method does no arithmetic,
        // so the final value is not checked against now plus add.
        m_NowValue.text = iNowValue.ToString();
        m_AddValue.text = iAddValue;
        m_AddValue.color = iAddColor;
        m_FinalValue.text = iFinalValue;
        m_FinalValue.color = iFinalColor;
        m_TypeString.text = iTypeString;
        // Activation comes last so the panel never shows with stale labels from a previous use.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 播放特別的道具動畫
    /// </summary>
    public void PlayAnimation()
    {
        // The animation is optional per prefab; without an Animation component the numbers simply
        // appear without the scale effect.
        if (m_Animation != null)
        {
            m_Animation.Play(m_AnimationName);
        }
    }
}
