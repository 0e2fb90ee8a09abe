/*
 * Holds room-screen state and passes room events on to the room UI. Background changes go through
 * a first-in, first-out queue of UpdateBuffer pairs: AddUpdateBG adds them and GetUpdateBG takes
 * them out. TakeShot is a coroutine that hides the UI camera, saves the screen as a PNG in
 * persistent storage, and loads that file back into a UI texture. It then restores the main panels
 * and removes the room-design object. The furniture helpers work on the create-scroll list
 * registered through InitialMainCreateScroll and do nothing until that list is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class RoomSystem 
{
    public RoomManager m_RoomManager = null;
    public UI_SetFurnitureSuitItemList m_SetFurnitureSuitItemList = null;

    /// <summary>
    /// Item GUIDs of furniture; Debug_ShowFurnitureType prints them in list order, each with its
    /// index.
    /// </summary>
    public List<int> m_FurnitureDataList = new List<int>();
    public List<int> m_TmpFurnitureDataList = new List<int>();
    public RoomBGUI roomUI { get; set; }
    /// <summary>
    /// Pending background changes; AddUpdateBG fills this queue and GetUpdateBG drains it in
    /// arrival order.
    /// </summary>
    public Queue<UpdateBuffer> updateItem { get; private set; }
    private Texture2D texture;
    //拍照
    public string prefix = "ScreenShots"; //图片名前缀
    public bool useReadPixels = true; //讀螢幕顯示的圖像
    public bool savePicture = true; //存至電腦中
    public Camera Camera_UI;
    public UITexture ScreenShots;//查看好友房間畫面
    private int roleID;
    private string roleNumber;
    /// <summary>
    /// Name of the room-design object that TakeShot destroys after the screenshot is shown; it
    /// matches the name TakeShot searches for to get the UI camera.
    /// </summary>
    public string MainRoom = "MainRoomDesign(Clone)";
    //拍照
    
    public GameObject MainUIPanel;
    public GameObject subbuttons;
    public GameObject playerstatus;
    public GameObject mainbuttons;
    public GameObject MainRoomDesign;
    public RoomDesignCreateScrollList m_CreateScroll;//装修模式下的物件列表

    public RoomSystem()
    {
        updateItem = new Queue<UpdateBuffer>();
    }

    public void AddUpdateBG(int bgGuid, ERoomBG rooBG)
    {
        updateItem.Enqueue(new UpdateBuffer(bgGuid, rooBG));
    }

    public UpdateBuffer GetUpdateBG()
    {
        // Queue.Dequeue throws InvalidOperationException on an empty queue, so call this only
        // while an AddUpdateBG entry is still unconsumed.
        return updateItem.Dequeue();
    }


    public void OnReceiveFriendRoomData(S_VisitData visitData)
    {
        // Friend-room data and message checks are dropped silently while no room UI is attached.
        if(roomUI != null)
        {
            roomUI.OnReceiveFriendRoomData(visitData);
        }
    }

    public void CheckShowMessage()
    {
        if(roomUI != null)
        {
            roomUI.CheckShowMessage();
        }
    }


    #region 新增拍照模組

    // 启动截屏协程
    #region
    // 启动截屏协程
    public IEnumerator TakeShot()
    {
        // 启动截图协程
        MainUIPanel = GameObject.Find("MainUIPanel");
        // This runs only when driven as a coroutine, for example through a MonoBehaviour's
        // StartCoroutine. The three panel lookups happen only when MainUIPanel exists, and the
        // capture branch runs only when both MainUIPanel and MainRoomDesign were found.
        if (MainUIPanel != null)
        {
            subbuttons = MainUIPanel.transform.Find("SubButtons").gameObject;
            playerstatus = MainUIPanel.transform.Find("PlayerStatus").gameObject;
            mainbuttons = MainUIPanel.transform.Find("MainButtons").gameObject;
        }
        ScreenShots = GameObject.Find("2_Room_Custom").GetComponent<UITexture>();
        MainRoomDesign = GameObject.Find("MainRoomDesign(Clone)");
        if (MainRoomDesign != null)
        {
            Camera_UI = MainRoomDesign.transform.Find("RoomDesignUICamera").camera;
            Debug.Log(DateTime.Now.ToString("yyyy-MM-dd-HH:mm:ss"));
            if (MainUIPanel != null)
            {
                Debug.Log(" 拍照囉");
                //取畫面得先暫時關掉UI才不會被拍到
                Camera_UI.enabled = false;

                // 将图片以之前保存的文件名保存在硬盘里  
                string date = DateTime.Now.ToString("yyyyMMddHHmmss"); //16

                int screenWidth = Screen.width;
                int screenHeight = Screen.height;
                Rect screenRect = new Rect(0, 0, screenWidth, screenHeight);

                if (useReadPixels)
                {
                    // 创建一张空的Texture2D（屏幕大小）  
                    // 等到本帧渲染完成之后再截图

                    yield return new WaitForEndOfFrame();

                    // ReadPixels是将屏幕的layout裁剪到贴图中的部分。 0,0代表裁取出来的图的起始位置。
                    texture = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);
                    // This runs after WaitForEndOfFrame so the screen holds the finished frame;
                    // Apply commits the read pixels before they are encoded as PNG.
                    texture.ReadPixels(screenRect, 0, 0);
                    texture.Apply();

                    // 编码三原色图  
                    byte[] bytes = texture.EncodeToPNG();


                    // 存储编码图到文件  
                    if (savePicture)
                    {
                        roleID = SWDApplication.instance.gsScript.GetRID();
                        roleNumber = roleID.ToString();
                        // The file name comes from the role-ID key plus "_Furniture.png", the same
                        // key used below to reload it, so the read path matches the write path.
                        string FurniturePicture = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
                        string fileNameFurniture = Application.persistentDataPath + "/" + FurniturePicture;//不知道要幹嘛用!
                        System.IO.File.WriteAllBytes(fileNameFurniture, bytes);
                    }
                }
                else
                {
                    Debug.Log("Not open useReadPixels");
                }

                string Picture = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
                string fileName = Application.persistentDataPath + "/" + Picture;
                string texPath = "file:///" + fileName;
                WWW www = new WWW(texPath);
                yield return www;
                ScreenShots.mainTexture = www.texture;

                // After a one-second pause the hidden main panels are shown again, the object
                // named by MainRoom is destroyed and the broadcast marquee resumes.
                yield return new WaitForSeconds(1);

                subbuttons.SetActive(true);
                playerstatus.SetActive(true);
                mainbuttons.SetActive(true);
                NGUITools.DestroyImmediate(GameObject.Find(MainRoom));

                SWDApplication.instance.OfflineMessagetSystem.m_Broadcast.ResumeMarquee();//幻燈片播放回歸
            }
            else
            {
                Debug.Log(" 沒找到主元件，不能拍照");
            }
        }
    }
    #endregion
    #endregion

    public void InitialMainCreateScroll(RoomDesignCreateScrollList mScroll)
    {
        m_CreateScroll = mScroll;
    }

	public void RefreshFurnitureSelectStatus()
	{
		if(m_CreateScroll == null)
		{
			return;
		}
		 m_CreateScroll.ChangeTickIconStatus();
	}

    public void ClearFurniture(ENUM_FurnitureType type)
   {
        if(m_CreateScroll == null)
        {
            return;
        }
        // Blanks every sprite of the given type by clearing its atlas and sprite name.
        UISprite[] tmpFurnitures = m_CreateScroll.GetFurnitureUISprites(type);
        for(int i = 0; i<tmpFurnitures.Length; ++i)
            {
                tmpFurnitures[i].atlas = null;
                tmpFurnitures[i].spriteName = string.Empty;
            }
    }   

    public void Debug_ShowFurnitureType()
    {
        GameObject kGM = GameObject.Find("GMTool");
        if (kGM == null)
        {
            return;
        }
        string tmpMsg = string.Empty;
        string tmpItemName = string.Empty;
        int tmpItemGUID = 0;
        Transform[] tmpTransform = kGM.GetComponentsInChildren<Transform>();
        // Every child transform carrying UI_GMInput gets the whole list, one line per entry. An
        // unknown GUID gets an empty name, so index 0 with GUID 5001 prints "[0] [5001] []".
        foreach (Transform tmpChild in tmpTransform)
        {
            UI_GMInput kInput = tmpChild.GetComponent<UI_GMInput>();
            if (kInput != null)
            {
                for (int i = 0; i < this.m_FurnitureDataList.Count; i++)
                {
                    tmpItemName = string.Empty;
                    tmpItemGUID = this.m_FurnitureDataList[i];
                    S_Item_Tmp tmpItemTmp = GameDataDB.ItemDB.GetData(tmpItemGUID);
                    if (tmpItemTmp != null)
                    {
                        tmpItemName = tmpItemTmp.Name;
                    }
                    tmpMsg = "[" + i.ToString() + "] [" + tmpItemGUID.ToString() + "] [" + tmpItemName + "]";
                    kInput.AddSystemMsgtoList(tmpMsg);
                }
            }
        }
    }

    /// <summary>
    /// Pairs a background GUID with its ERoomBG value for the update queue.
    /// </summary>
    public class UpdateBuffer
    {
        public int bgGuid;
        public ERoomBG rooBG;

        public UpdateBuffer(int bgGuid, ERoomBG rooBG)
        {
            this.bgGuid = bgGuid;
            this.rooBG = rooBG;
        }
    }
}
