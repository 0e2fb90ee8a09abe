/*
 * Rebuilds the friend list each time the panel is enabled. Old entries are destroyed, then one
 * copy of friendPrefab is made for each friend in the player's friend data. Each copy is filled
 * with name, level, title and face parts and given the friend's role ID for its visit button. The
 * grid and scroll view are laid out one frame later through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomVisitFriends : MonoBehaviour {

    /// <summary>
    /// 好友範本
    /// </summary>
    [SerializeField]
    private GameObject friendPrefab;

    [SerializeField]
    private UIScrollView uiScrVi;

    [SerializeField]
    private UIGrid uiGrid;

    //interface
    [SerializeField]
    private UILabel uiLabFriendCount;
    [SerializeField]
    private UILabel uiLabFriendMaxxCount;

    private List<GameObject> boxs;

    void OnEnable()
    {
        ClearFriend();
        CreateFriends();
    }

    /// <summary>
    /// 建立好友
    /// </summary>
    private void CreateFriends()
    {
        // A new list is created even when there is no friend data, so ClearFriend has a list to
        // walk after the first build.
        boxs = new List<GameObject>();

        Dictionary<int, S_SocialData> socialData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData;

        if (socialData != null)
        {
            foreach (S_SocialData sData in socialData.Values)
            {
                GameObject newFriendGO = Instantiate(friendPrefab) as GameObject;
                // Copies go under the same parent as the template at unit scale, and the template
                // itself is kept unchanged.
                newFriendGO.transform.parent = friendPrefab.transform.parent;
                newFriendGO.transform.localScale = Vector3.one;
                newFriendGO.SetActive(true);

                //設置好友名稱
                Friend_SetFriendFace friendSetFace = newFriendGO.GetComponentInChildren<Friend_SetFriendFace>();

                if (friendSetFace != null)
                {
                    S_ArtistTitleData_Tmp tmp = GameDataDB.ArtistTitleDataDB.GetData(sData.iTitle);

                    friendSetFace.SetFriendInfo(sData.strRoleName, sData.iLevel, string.Empty);

                    if (tmp != null)
                    {
                        friendSetFace.SetFriendTitle(tmp.TitleName);
                    }

                    //setAvatar
                    friendSetFace.SetHairPartTexture(sData.sSalonID[(int)EmSalonType.HairStyle], sData.iHairColor);
                    // sSalonID is indexed by EmSalonType, with one face part at each index.
                    friendSetFace.SetHeadPartTexture(sData.sSalonID[(int)EmSalonType.Head]);
                    friendSetFace.SetEyesPartTexture(sData.sSalonID[(int)EmSalonType.Eyes]);
                    friendSetFace.SetBlushPartTexture(sData.sSalonID[(int)EmSalonType.Blush]);
                    friendSetFace.SetMouthPartTexture(sData.sSalonID[(int)EmSalonType.Mouth]);
                }

                RoomVisitFriendButton btn = newFriendGO.GetComponentInChildren<RoomVisitFriendButton>();

                if (btn != null)
                {
                    btn.SetFriendID(sData.iTargetRoleID);
                }

                boxs.Add(newFriendGO);
            }//end foreach

            // The counts are written only when friend data exists; with null data the labels keep
            // their old text.
            uiLabFriendCount.text = socialData.Count.ToString();

            uiLabFriendMaxxCount.text = SWDApplication.instance.roleSystem.GetMaxFriendCount().ToString();
        }


        // Runs on the application object rather than this panel, and waits one frame so the new
        // entries exist before Reposition.
        SWDApplication.instance.StartCoroutine(YieldResetPosition());


      SetButtonSwitch();
    }

    /// <summary>
    /// 取消所有好友畫面
    /// </summary>
    private void ClearFriend()
    {
        if (boxs == null)
            return;

        for (int i = 0; i < boxs.Count; i++)
        {
            Destroy(boxs[i]);
        }

        // Setting the list to null lets a second ClearFriend return at once.
        boxs = null;
    }

    /// <summary>
    /// 設置按鈕開啟或關閉
    /// </summary>
    private void SetButtonSwitch()
    {
        if (boxs != null)
        {
            for (int i = 0; i < boxs.Count; i++)
            {
                RoomVisitFriendButton btn = boxs[i].GetComponentInChildren<RoomVisitFriendButton>();

                if (btn != null)
                {
                }
            }
        }
    }


    IEnumerator YieldResetPosition()
    {
        yield return 0;

        uiGrid.Reposition();
        uiScrVi.ResetPosition();
    }

}
