/*
 * A number bubble component that stores its type, an effect parameter and a number. Its label
 * shows either the number or a random arithmetic expression equal to it. Presses are forwarded to
 * onClick on press-down only. SetNumber must run before Confusion, which builds its text from the
 * stored number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 泡泡球(1-9)
/// </summary>
[AddComponentMenu("GameStage/DreamBubbleBall")]
public class BubbleNumberBall : MonoBehaviour
{
    [SerializeField]
    EDreamBubbleBallType m_BallType;

    [SerializeField]
    int m_Parameter;

    int m_Number;

    [SerializeField]
    UILabel		uiLabNumber;		// UILable物件參照(數字)
    [SerializeField]
    UISprite    m_UISprBallTexture; // UISprite物件參照(球)

    public OnClickBubbleHandler onClick;

    public EDreamBubbleBallType ballType
    {
        get { return m_BallType; }
    }

    public EGameEffectType effectType
    {
        // The serialized integer parameter is read directly as an effect enum value.
        get { return (EGameEffectType)m_Parameter; }
    }

    public int number
    {
        get { return m_Number; }
    }

    public bool isConfusion { set; get; }

    void OnPress(bool isDown)
    {
        // Releases are ignored; only press-down notifies onClick.
        if (!isDown)
        {
            return;
        }

        if (onClick != null)
        {
            onClick(this);
        }
    }
	#region 重置泡泡
    public void SetNumber(int number)
    {
		// 傳入值
		m_Number = number;
        
        if (uiLabNumber != null)
        {
            // 將 傳入值 賦予 數字label
            uiLabNumber.text = m_Number.ToString();
        }
    }
    public void SetAtlas(UIAtlas _atlas)
    {
		if (m_UISprBallTexture != null && _atlas != null)
		{
            // 選擇球Object
            m_UISprBallTexture.atlas = _atlas;
		}
    }
    #endregion
    public void Confusion()
    {
        string _conText = GetConfusionText(number);
        if (uiLabNumber != null)
        {
            // Only the label changes; number keeps the true value.
            uiLabNumber.text = _conText;
        }
    }

    /// <summary>
    /// 隨機製造混淆文字。
    /// </summary>
    /// <param name="number">Number.</param>
    string GetConfusionText(int number)
    {
        // 開 名叫 ＿Temp 的 陣列
        List<string> _temp = new List<string>();
		// 第一圈 迴圈 (當i值 小於 傳入值時)，i值 + 1
		for (int i = 0; i < number; i++)
		{
			// 第二圈 迴圈 (當x 值 小於 傳入值 時)，x值+1
			for (int x = 0; x < number; x++)
			{
				// Both addends stay below the number, so 5 gives "1 + 4" through "4 + 1" but not
				// "0 + 5".
				if (i + x == number)
				{
                    _temp.Add(i + " + " + x);
				}
			}
		}
        for (int i = 0; i < 10; i++)
        {
            for (int x = 0; x < 10; x++)
            {
                // Differences use single digits. For 3 this gives "3 - 0" through "9 - 6".
                if (i - x == number)
                {
                    _temp.Add(i + " - " + x);
                }
            }
        }
        for (int i = 0; i < 10; i++)
        {
            for (int x = 0; x < 10; x++)
            {
                // Products of digits. For 0 this lists every pair that contains a zero.
                if (i * x == number)
                {
                    _temp.Add(i + " x " + x);
                }
            }
        }
        // One candidate is chosen uniformly from all collected expressions.
        return _temp[UnityEngine.Random.Range(0, _temp.Count)];
    }
    #region 代理
    public delegate void OnClickBubbleHandler(BubbleNumberBall ball);
    #endregion
}
