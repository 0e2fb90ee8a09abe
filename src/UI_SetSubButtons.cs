using UnityEngine;

/// <summary>
/// Stacks the active buttons from startPos, placing each one offset.y further along; inactive
/// buttons keep their old positions and take up no slot.
/// </summary>
public class UI_SetSubButtons : MonoBehaviour {
    /// <summary>
    /// 所有的按鈕
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// 最上方按鈕的開始位置
    /// </summary>
    public Vector2 startPos;
    /// <summary>
    /// 往下的位置差距
    /// </summary>
    public Vector2 offset;

    /// <summary>
    /// 紀錄上一次的開啟數量
    /// </summary>
    int enableCount = 0;

    // Use this for initialization
    void Start () {
        SetupButtonsArrangement();
    }
	
	// Update is called once per frame
	void Update () {
	    // Polls every fifth frame and re-lays out only when the number of active buttons changes.
	    // A change that swaps which buttons are active but keeps the count the same is not picked
	    // up.
	    if(Time.frameCount % 5 == 0)
        {
            int counter = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].activeSelf)
                    counter++;
            }
            if (counter != enableCount)
                SetupButtonsArrangement();
        }
	}

    /// <summary>
    /// 設定位置
    /// </summary>
    private void SetupButtonsArrangement()
    {
        enableCount = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].activeSelf)
            {
                // Only offset.y is used, so the x position of every active button is startPos.x.
                buttons[i].transform.localPosition = new Vector3(startPos.x, startPos.y + enableCount * offset.y);
                enableCount++;
            }
        }
    }
}
