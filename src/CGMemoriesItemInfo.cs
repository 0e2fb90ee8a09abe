using UnityEngine;

/// <summary>
/// 聲演關係圖鑑的一格: 章節格點擊後開啟該章的小節列表, 小節格點擊後播放該小節的劇情; 資料為空的小節格表示尚未開啟
/// </summary>
public class CGMemoriesItemInfo : MonoBehaviour
{
    [SerializeField]
    UISprite itemSprite;

    [SerializeField]
    UILabel nameLabel;

    [SerializeField]
    GameObject lockObject;

    [SerializeField]
    CGMemoriesSetupList sessionList;

    int m_Chapter = -1;
    S_CGMemories_Tmp m_SessionTmp;

    public void SetChapterInfo(int iChapter)
    {
        m_Chapter = iChapter;
        m_SessionTmp = null;
        if (itemSprite != null)
            itemSprite.spriteName = "Memory_Chapter" + iChapter.ToString();
    }

    public void SetSessonInfo(S_CGMemories_Tmp iTmp)
    {
        m_Chapter = -1;
        m_SessionTmp = iTmp;
        if (lockObject != null)
            lockObject.SetActive(iTmp == null);
        if (iTmp == null)
            return;
        if (nameLabel != null)
            nameLabel.text = iTmp.Name;
        if (itemSprite != null)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI(iTmp.AtlsaName) as UIAtlas;
            if (atlas != null)
                itemSprite.atlas = atlas;
            itemSprite.spriteName = iTmp.PicName;
        }
    }

    void OnClick()
    {
        if (m_Chapter >= 0)
        {
            // 重新開啟小節列表, 由 OnEnable 依章節建立
            if (sessionList != null)
            {
                sessionList.chapterOrSessionID = m_Chapter;
                sessionList.gameObject.SetActive(false);
                sessionList.gameObject.SetActive(true);
            }
            return;
        }

        if (m_SessionTmp == null)
            return;

        SWDApplication.instance.cgmemoriesSystem.SetCurrentSesson(m_SessionTmp.GetGUID());
        SWDApplication.instance.dialogueSystem.isInCGMemories = true;
        SWDApplication.instance.cgmemoriesSystem.OpenOrCloseCGPanel(false);
        SWDApplication.instance.dialogueSystem.m_SwitchEnableObject.OpenOrCloseMainSceneFunctionUI(Dialogue_SwitchEnableObject.UIType.UI_ArtsState, false);
        SWDApplication.instance.dialogueSystem.StartDialogue(m_SessionTmp.DialogueID_1);
    }
}
