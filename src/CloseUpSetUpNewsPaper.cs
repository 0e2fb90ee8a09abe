/*
 * Shows a newspaper result for the current close-up. The cover texture and a formatted headline
 * are filled in at start. A coroutine then reveals the paper group after delayTime and, one second
 * later, shows the avatar at its default position.
 */
using UnityEngine;
using System.Collections;

using JsonSlot_Package;

public class CloseUpSetUpNewsPaper : MonoBehaviour {
    public UITexture magazineCover;
    public UILabel paperText;
    public GameObject paperGroup;
    public float delayTime = 0.5f;

	// Use this for initialization
	void Start () {
    
        // 設定雜誌封面
        SWDApplication.instance.captureTool.GetMagazineTexture(SWDApplication.instance.closeUpSystem.CloseUpGUID, magazineCover);

        // 設定玩家、題目
        var closeUpData = GameDataDB.CloseUpDB.GetData(SWDApplication.instance.closeUpSystem.CloseUpGUID);
        string CloseUpText = closeUpData != null ? closeUpData.Name : string.Empty;
        // System sentence 5206 is formatted with the role name as {0} and the close-up name as
        // {1}. A missing record yields an empty name.
        paperText.text = string.Format(SentenceManager.GetSystemSentence(5206), SWDApplication.instance.roleSystem.GetRoleName(), CloseUpText);

        StartCoroutine(ShowNewsPaper());
    }
    IEnumerator ShowNewsPaper()
    {
        yield return new WaitForSeconds(delayTime);
        paperGroup.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();
    }
}
