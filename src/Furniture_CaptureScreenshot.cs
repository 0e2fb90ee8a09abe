/*
 * Takes a screenshot of a room layout for the current role and shows it in the UI. Awake finds
 * MainUIPanel and three of its child groups. Start finds the UITexture on "2_Room_Custom". The
 * TakeShot coroutine, when useReadPixels is set, waits for the end of the frame, copies the whole
 * screen into an RGB24 texture and shows it in myTexture. When savePicture is also set, it writes
 * the image as a PNG under persistentDataPath with a name keyed by role ID. In every case it then
 * loads that PNG path back into ScreenShots, waits one second, reactivates the three UI groups and
 * destroys the room object found by name.
 */
using UnityEngine;
using System.Collections;

public class Furniture_CaptureScreenshot : MonoBehaviour
{

	public string prefix = "ScreenShots";
	public string MainRoom = "MainRoomDesign(Clone)";
    public bool useReadPixels;
    public bool savePicture;
    public UITexture myTexture;
    Texture2D texture;
    public Camera Camera_UI;
    public UITexture ScreenShots;

    int roleID;
    string roleNumber;

    public GameObject MainUIPanel;
    public GameObject subbuttons;

    public GameObject playerstatus;
    public GameObject mainbuttons;

	void Awake()
	{
        MainUIPanel = GameObject.Find("MainUIPanel");
        // Throws if MainUIPanel or any of the three children is not in the scene.
        subbuttons = MainUIPanel.transform.Find("SubButtons").gameObject;
        playerstatus = MainUIPanel.transform.Find("PlayerStatus").gameObject;
        mainbuttons = MainUIPanel.transform.Find("MainButtons").gameObject;
	}
	void Start() 
    {
        ScreenShots = GameObject.Find("2_Room_Custom").GetComponent<UITexture>();
        Debug.Log(System.DateTime.Now.ToString("yyyy-MM-dd-HH:mm:ss"));
    }
	private IEnumerator TakeShot()
    {
        string date = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Rect screenRect = new Rect(0, 0, screenWidth, screenHeight);

        if (this.useReadPixels)  
        {
            // ReadPixels copies from the frame being rendered, so it must run after rendering
            // finishes, which WaitForEndOfFrame provides.
            yield return new WaitForEndOfFrame();
            texture = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);
            texture.ReadPixels(screenRect, 0, 0);
            // Apply uploads the read pixels to the GPU so myTexture shows them.
            texture.Apply();

                byte[] bytes = texture.EncodeToPNG();     
                myTexture.mainTexture = texture;

            if (savePicture)
            {
                roleID = SWDApplication.instance.gsScript.GetRID();
                roleNumber = roleID.ToString();
                // Builds the same role-keyed name used at the load step, so the file read back is
                // the one written here.
                string path = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
                string fileName = Application.persistentDataPath + "/" + path;
                System.IO.File.WriteAllBytes(fileName,bytes);
                Debug.Log("W: " + screenWidth);
                Debug.Log("H: " + screenHeight);
                Debug.Log("ROOT002: " + fileName);
                Debug.Log("RoleName: " + roleID);
            }

            Debug.Log("ScreenShots: " + prefix + ".png finshed");

        }
        else
        {
            Debug.Log("Not open useReadPixels");
        }
        
        
            // This load step runs even when nothing was saved in this call. It then reads whatever
            // file is already at that path.
            string path2 = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
            string fileName2 = Application.persistentDataPath + "/" + path2;
            string texPath = "file:///" + fileName2;

            WWW www = new WWW(texPath);
            yield return www;
			ScreenShots.mainTexture = www.texture;
            Debug.Log("IDB: " + ScreenShots);
            Debug.Log("ROOT: " + texPath);

		yield return new WaitForSeconds(1);

        subbuttons.SetActive(true);
        playerstatus.SetActive(true);
        mainbuttons.SetActive(true);

		// MainRoom holds the scene name of the room object, which is looked up by name at this
		// point.
		Destroy(GameObject.Find(MainRoom));
    }
}
