/*
 * Shows one exploration scene entry: setters fill the name, hint, cost and picture, clicks are
 * forwarded with the box itself, and SetButtonStatus chooses between the start and locked buttons.
 */
using UnityEngine;

public class Explore_SceneBox : MonoBehaviour {
    // 探索景點名稱
    [SerializeField]
    private UILabel     uiLabSceneName;
    // 探索景點提示
    [SerializeField]
    private UILabel     uiLabExploreProp;
    // 背景圖片
    [SerializeField]
    private UISprite    uiSprPicture;
    // 探索行動力數量
    [SerializeField]
    private UILabel     uiLabCostAP;
    // [0]開始按鈕,[1]鎖定按鈕
    [SerializeField]
    private GameObject[] buttonGOs;


    [SerializeField]
    private Explore_NPCInformation[]    m_NpcInfors;

    /// <summary>
    /// The box passes itself, so one handler can serve many boxes and tell them apart by guid.
    /// </summary>
    public delegate void OnClickHandler(Explore_SceneBox box);
    public OnClickHandler onClick;

    /// <summary>
    /// 探索景點的GUID
    /// </summary>
    public int guid { get; set; }

    public void SetSceneName(string sName) {
        if (uiLabSceneName != null) {
            uiLabSceneName.text = sName;
        }
    }

    public void SetExploreProp(string str) {
        if (uiLabExploreProp != null) {
            uiLabExploreProp.text = str;
        }
    }

    public void SetCostAP(int ap) {
        if (uiLabCostAP != null) {
            uiLabCostAP.text = ap.ToString();
        }
    }

    /// <summary>
    /// Returns without change if no atlas is given, the atlas lacks the sprite, or no picture
    /// sprite is set.
    /// </summary>
    public void SetPicture(string sprName, UIAtlas uiAt = null) {
        if (uiAt == null) {
            return;
        }
        if (!uiAt.GetListOfSprites().Contains(sprName)) {
            return;
        }

        if (uiSprPicture == null) {
            return;
        }

        if (uiAt != null) {
            uiSprPicture.atlas = uiAt;
        }
        uiSprPicture.spriteName = sprName;
    }

    public void OnClickExe() {

        if (onClick != null) {
            onClick(this);
        }
    }

    public void OnClickLVLimit() { 
        
    }
    /// <summary>
    /// 設置按鈕啟用狀態
    /// </summary>
    public void SetButtonStatus(bool sw) {
        // Needs at least two entries: sw true shows the start button and hides the lock, and false
        // does the reverse.
        if (buttonGOs == null || buttonGOs.Length < 2) {
            return;
        }
        if (buttonGOs[0] != null) {
            buttonGOs[0].SetActive(sw);
        }

        if (buttonGOs[1] != null) {
            buttonGOs[1].SetActive(!sw);
        }
    }

    /// <summary>
    /// 設置背景NPC資訊
    /// </summary>
    public void SetNPCInformation(int[] npcGUIDs) { 
        
    }
}
