/*
 * Serial-code entry panel: the input is cleared on every enable, VerifySerialCode sends the typed
 * code through JsonSlot_Reward, and closing re-shows rewardBox and triggers the close button.
 */
using UnityEngine;

public class RewardSerialCode : MonoBehaviour {

    //序號輸入欄
    public UIInput serialInput;
    //禮物箱
    public GameObject rewardBox;
    //關閉按鈕
    public UI_ReturnButtonEvent closeButton;

    void Start()
    {

    }

    void OnEnable()
    {
        if (serialInput != null)
        {
            serialInput.value = string.Empty;
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// 確認序號輸入
    /// </summary>
    public void VerifySerialCode()
    {
         JsonSlot_Reward.SerialNumberReward(serialInput.value);
         Debug.LogWarning("輸入序號已送出");
    }

    public void CloseRewardUI()
    {
        rewardBox.SetActive(true);
        closeButton.ActiveOnClick();
    }
}
