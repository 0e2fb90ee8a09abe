using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// 截圖工具，掛在GameRoot上：擷取畫面(自拍/雜誌封面)、存成png、讀回雜誌封面、擷取攝影機的RenderTexture
/// </summary>
public class CaptureTool : MonoBehaviour
{
    /// <summary>
    /// 擷取中(要等到畫面繪製完才讀取)
    /// </summary>
    public bool isCapture = false;

    private Texture2D m_ScreenShot;
    private Vector2 m_WinSize = new Vector2(1280f, 720f);

    /// <summary>
    /// 擷取畫面，fileName不為空時存成persistentDataPath下的fileName.png
    /// </summary>
    public void CaptureScreenShot(Rect rect, string fileName)
    {
        isCapture = true;
        StartCoroutine(Capture(rect, fileName));
    }

    IEnumerator Capture(Rect rect, string fileName)
    {
        yield return new WaitForEndOfFrame();

        m_ScreenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        m_ScreenShot.ReadPixels(rect, 0, 0);
        m_ScreenShot.Apply();

        if (!string.IsNullOrEmpty(fileName))
        {
            File.WriteAllBytes(Application.persistentDataPath + "/" + fileName + ".png", m_ScreenShot.EncodeToPNG());
        }
        isCapture = false;
    }

    public Texture2D GetScreenShot()
    {
        return m_ScreenShot;
    }

    /// <summary>
    /// 顯示截圖的平面要依畫面比例縮放，高固定為1
    /// </summary>
    public Vector3 GetPlaneScale()
    {
        if (m_ScreenShot == null || m_ScreenShot.height == 0)
            return Vector3.one;
        return new Vector3((float)m_ScreenShot.width / m_ScreenShot.height * m_WinSize.y / m_WinSize.x, 1f, 1f);
    }

    public void InitialWinSize(Vector2 size)
    {
        m_WinSize = size;
    }

    /// <summary>
    /// 自拍照的存檔路徑(CloseUpButtonEvent存檔時用的同一個名字)
    /// </summary>
    public string GetMagazineTexturePath(int closeUpGUID)
    {
        return Application.persistentDataPath + "/" + SWDApplication.instance.gsScript.GetRoleIDCombinationKey("closeup_" + closeUpGUID) + ".png";
    }

    /// <summary>
    /// 有存過的自拍照就讀回貼到magazine上
    /// </summary>
    public bool GetMagazineTexture(int closeUpGUID, UITexture magazine)
    {
        string path = GetMagazineTexturePath(closeUpGUID);
        if (magazine == null || !File.Exists(path))
            return false;
        StartCoroutine(LoadMagazineTexture("file:///" + path, magazine));
        return true;
    }

    IEnumerator LoadMagazineTexture(string path, UITexture magazine)
    {
        WWW www = new WWW(path);
        yield return www;

        if (www.error == null && magazine != null)
        {
            magazine.mainTexture = www.texture;
        }
    }

    //呼叫擷取
    public Texture2D GetStardomRenderTexture(Camera cam)
    {
        return S_Tools.GetStardomRenderTexture(cam);
    }
}
