/*
 * Turns mouse clicks into world points and keeps them in one of three lists, chosen by the active
 * mode: the pipe path, nodes, or at most two start/end boxes. Each Update handles input first and
 * then rebuilds the drawn path, either as raw segments or as a Bezier curve, switched with F1/F2.
 * OnGUI draws the name field, help labels and mode buttons, and turns mouse drawing off while the
 * pointer is over any button rect. OnDrawGizmos reads the same lists and draws them as wire
 * spheres, wire cubes and a polyline through m_FinalPath.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//這個軟體的特色是，沒有取得其他工具畫出來的曲線資料，而是以你下的點資料做一個曲線
//在Editor下執行下面的code

[ExecuteInEditMode]
public class PipeMapPathEditor : MonoBehaviour
{
    /// <summary>
    /// Points drawn as small spheres; in segment mode this is the same list object as m_Paths, in
    /// curve mode it holds the curve engine's control points.
    /// </summary>
    [SerializeField]
    private List<Vector3> m_Gizmos; //紀錄曲線插值計算後的跌代點
    [SerializeField]
    private List<Vector3> m_Paths = new List<Vector3>(); //紀錄曲線點
    [SerializeField]
    private string m_SavePath; //儲存曲線所需路徑
    /// <summary>
    /// Polyline drawn by OnDrawGizmos; it is set only through SetLinePoints and becomes null in
    /// curve mode when fewer than two path points exist.
    /// </summary>
    private List<Vector3> m_FinalPath; //最終使用的下降曲線
    [SerializeField]
    private Rect m_ButtonPos = new Rect(0, 0, 60, 50); //儲存快捷按鍵的區域
    [SerializeField]
    private Rect m_NodePos = new Rect(60, 0, 60, 50); //結點快捷按鍵的區域
    [SerializeField]
    private Rect m_BornPos = new Rect(120, 0, 85, 50); //出生與結束快捷按鍵的區域
    [SerializeField]
    private Rect m_LoadPos = new Rect(200, 0, 85, 50); //讀取資料快捷按鍵的區域
    private string m_PrefabName = string.Empty;
    private string m_MapName = "Map Name: ";

    public enum Line_Type
    {
        Segments, //直接線段
        Interpolate, //插值 
        Max
    }

    /// <summary>
    /// Starts as Segments, the enum's first value, until F2 is pressed.
    /// </summary>
    private Line_Type e_Type; //預設的曲線類型
    private Event m_Event;//事件參數
    /// <summary>
    /// True while the last path point tracks the mouse; a left click in path mode sets it, and F4
    /// or moving onto a button clears it.
    /// </summary>
    private bool m_IsMouseKeyDown; //滑鼠按下
    [SerializeField]
    private Rect m_NamePos = new Rect(0, 0, 50, 50);//地圖名稱的Rect
    private bool m_IsMouseEnable = true; //是否可使用滑鼠點擊
    /// <summary>
    /// Only the two mode buttons change these flags, and neither leaves both true, so ProcessInput
    /// always takes exactly one of its three drawing branches.
    /// </summary>
    private bool m_IsNodeType; //是否為結點分類
    [SerializeField]
    private List<Vector3> m_NodePath = new List<Vector3>(); //結點的路徑
    [SerializeField]
    private float m_NodeRadius = 0.1f; //形成結點的半徑
    private BezierPath m_BezierPath;  //曲線引擎
    [SerializeField]
    private List<Vector3> m_BornStartAndEndPos = new List<Vector3>(); //起始與結束點
    private bool m_IsBoxStartAndEnd; //是否為起始與結束狀態
    [SerializeField]
    private Vector3 m_BornCubSize = Vector3.one; //生出立方體的大小
    [SerializeField]
    private float m_ZPos = -1; //曲線編輯器在遊戲畫面中的Z座標

    /// <summary>
    /// Input runs before rendering, so a point added this frame is already in the rendered path.
    /// </summary>
    private void Update()
    {
        ProcessInput();

        Render();
    }

    /// <summary>
    /// m_IsMouseEnable is written in OnGUI, so clicks made over a button rect are ignored here. The
    /// key checks form an else-if chain, so only one of F1, F2 and F4 is acted on per frame.
    /// </summary>
    public void ProcessInput()
    {
        //畫線
        if (m_IsMouseEnable)
        {
            if (m_IsNodeType)
            {
                DrawNode();
            }
            else if(!m_IsNodeType && m_IsBoxStartAndEnd)
            {
                DrawStartAndEnd();
            }
            else if(!m_IsNodeType && !m_IsBoxStartAndEnd)
            {
                DrawPath();
            }
        }
        
        
        if (Input.GetKeyDown(KeyCode.F1))
        {
            e_Type = Line_Type.Segments;
        }
        else if (Input.GetKeyDown(KeyCode.F2))
        {
            e_Type = Line_Type.Interpolate;
        }
        else if(Input.GetKeyDown(KeyCode.F4))
        {
            m_IsMouseKeyDown = false;
        }
    }

    //插值方法 或 直線
    private void DrawPath()
    {
        //滑鼠按下
        if (Input.GetMouseButtonDown(0))
        {
            // The z given to ScreenToWorldPoint is the distance from the camera, so every clicked
            // point lies at the depth set by m_ZPos.
            Vector2 mousePosition = Input.mousePosition;
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, m_ZPos));

            m_Paths.Add(pos);
            m_IsMouseKeyDown = true;
        }
        //判斷滑鼠右鍵按下如果沒有線或是長度為0的話
        else if (Input.GetMouseButtonDown(1) && m_Paths != null && m_Paths.Count != 0)
        {
            if (m_Paths.Count == 0)
            {
                m_IsMouseKeyDown = false;
                return;
            }
            // Removes the newest point; while tracking is on, the point before it becomes the last
            // one and starts following the mouse in NextPosFollowMouse.
            m_Paths.RemoveAt(m_Paths.Count - 1);
        }

        NextPosFollowMouse();
    }

    //當按下左鍵時，生出結在座標點上
    private void DrawNode()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Input.mousePosition;
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, m_ZPos));
            m_NodePath.Add(pos);
        }
        else if(Input.GetMouseButtonDown(1))
        {
            if(m_NodePath.Count == 0)
            {
                return;
            }
            m_NodePath.RemoveAt(m_NodePath.Count - 1);
        }
    }

    //依滑鼠左右鍵，產生起始與結束狀態
    private void DrawStartAndEnd()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // Only a start box and an end box are allowed; further left clicks are ignored until
            // one is removed with a right click.
            if(m_BornStartAndEndPos.Count >= 2)
            {
                return;
            }

            Vector2 mousePosition = Input.mousePosition;
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, m_ZPos));
            m_BornStartAndEndPos.Add(pos);
        }
        else if(Input.GetMouseButtonDown(1))
        {
            if(m_BornStartAndEndPos.Count == 0)
            {
                return;
            }
            m_BornStartAndEndPos.RemoveAt(m_BornStartAndEndPos.Count - 1);
        }
    }

    //動態執行與滑鼠移動
    private void NextPosFollowMouse()
    {
        //如果管線為null的話，則直接離開此方法
        if (m_Paths == null)
        {
            return;
        }

        // Example: a first click at A gives [A], and this step appends the cursor point M to give
        // [A, M]; on later frames M is overwritten with the cursor. A second click at B appends B,
        // leaving M frozen where the cursor was, and B becomes the point that follows.
        if (m_IsMouseKeyDown == true)
        {
            Vector2 mousePosition = Input.mousePosition;
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, m_ZPos));
            if (m_Paths.Count > 1)
            {
                m_Paths[m_Paths.Count - 1] = pos;
            }
            else if (m_Paths.Count == 1)
            {
                m_Paths.Add(pos);
            }
        }
    }

    private void Render()
    {
        // Called every Update, so m_FinalPath and m_Gizmos are rebuilt from m_Paths each frame.
        if (e_Type == Line_Type.Segments)
        {
            RenderLineSegments();
        }
        else if (e_Type == Line_Type.Interpolate)
        {
            BezierInterpolate();
        }
    }

    //https://en.wikipedia.org/wiki/Cubic_Bézier_curve
    //直線的計算方式
    private void RenderLineSegments()
    {
        // Assigns the same list object, so later edits to m_Paths show in the gizmos without
        // another call.
        m_Gizmos = m_Paths;
        SetLinePoints(m_Paths);
    }

    //插值計算式
    private void BezierInterpolate()
    {
        // A curve needs at least two points; with fewer, the polyline is cleared and the engine is
        // not called.
        if (m_Paths == null || m_Paths.Count < 2)
        {
            SetLinePoints(null);

            m_Gizmos.Clear();
            return;
        }

        if (m_BezierPath == null)
        {
            // Created on first use and reused across frames.
            m_BezierPath = new BezierPath();
        }

        // The whole point list is passed every frame with 0.25 as the second argument; the drawing
        // points become the polyline and the control points become the sphere markers.
        m_BezierPath.Interpolate(m_Paths, 0.25f);
        var drawingPoints = m_BezierPath.GetDrawingPoints2();
        m_Gizmos = m_BezierPath.GetControlPoints();
        SetLinePoints(drawingPoints);
    }

    //設定路徑
    private void SetLinePoints(List<Vector3> iDrawingPath)
    {
        m_FinalPath = iDrawingPath;
    }

    //將點給顯示在遊戲編輯器中
    public void OnDrawGizmos()
    {
        // While the marker list is null nothing is drawn at all, nodes and boxes included.
        if (m_Gizmos == null)
        {
            return;
        }

        //形成所有結點
        for(int i = 0; i < m_NodePath.Count; i++)
        {
            Gizmos.DrawWireSphere(m_NodePath[i], m_NodeRadius);
        }

        //形成起始與結束地方
        for (int i = 0; i < m_BornStartAndEndPos.Count; i++)
        {
            Gizmos.DrawWireCube(m_BornStartAndEndPos[i], m_BornCubSize);
        }

        //將路徑的點給畫出來
        //與顯示路徑點
        for (int i = 0; i < m_Gizmos.Count; i++)
        {
            Gizmos.DrawWireSphere(m_Gizmos[i], 0.01f);
        }


        if (m_FinalPath == null)
        {
            return;
        }

        //把所有曲線以線段的方式畫出來(便於觀察曲線副度)
        for (int i = 0; i < m_FinalPath.Count; i++)
        {
            // The first point has no predecessor, so a zero-length line is drawn; each later i
            // joins point i-1 to point i.
            if (i == 0)
            {
                Gizmos.DrawLine(m_FinalPath[i], m_FinalPath[i]);
            }
            else
            {
                Gizmos.DrawLine(m_FinalPath[i - 1], m_FinalPath[i]);
            }
        }
    }

    private void StopDrwaLineArea()
    {

        // Event.mousePosition uses GUI coordinates with the origin at the top left, the same space
        // as the rects handed to GUI.Button and GUILayout.BeginArea.
        m_Event = Event.current;
        //如果滑鼠碰到按鈕區域，則不畫線
        if (m_ButtonPos.Contains(m_Event.mousePosition) ||
            m_NamePos.Contains(m_Event.mousePosition) ||
            m_NodePos.Contains(m_Event.mousePosition) ||
            m_BornPos.Contains(m_Event.mousePosition) ||
            m_LoadPos.Contains(m_Event.mousePosition))
        {
            // Entering a button area while tracking drops the live trailing point, so the path
            // keeps only clicked points.
            if (m_IsMouseKeyDown == true)
            {
                m_IsMouseKeyDown = false;
                m_Paths.RemoveAt(m_Paths.Count - 1);
            }
            m_IsMouseEnable = false;
        }
        else
        {
            m_IsMouseEnable = true;
        }
    }

    //用來建立使用者存擋用的按鈕，在遊戲開始前，屬於準備是，因此使用ongui
    private void OnGUI()
    {
        //輸入地圖名稱
        PrefabNameInput();

        //停止畫線
        StopDrwaLineArea();

        //把Prefab存到指定的Assets資料夾底下
        LevelSaveBtn();
        //讀取
        LoadPathData();

        CreateNodeButton();

        CreateBornButton();
    }

    //儲存按鈕
    private void LevelSaveBtn()
    {
    }

    private void CreateNodeButton()
    {
        if(GUI.Button(m_NodePos, "NODE"))
        {
            if (m_IsNodeType == true)
            {
                m_IsNodeType = false;
            }
            else
            {
                m_IsBoxStartAndEnd = false;
                m_IsNodeType = true;
            }
            
        }
    }

    private void CreateBornButton()
    {
        if(GUI.Button(m_BornPos, "BornAndEnd"))
        {
            if(m_IsBoxStartAndEnd == true)
            {
                m_IsBoxStartAndEnd = false;
            }
            else
            {
                m_IsBoxStartAndEnd = true;
                m_IsNodeType = false;
            }
            
        }
    }

    //顯示使用者可設定的地圖名稱
    private void PrefabNameInput()
    {
        GUILayout.BeginArea(m_NamePos);
        GUILayout.Label(m_MapName);
        // The field is as wide as the name area; the help labels below are stacked in 50-pixel
        // steps under the area's top edge.
        m_PrefabName = GUILayout.TextField(m_PrefabName, GUILayout.Width(m_NamePos.width));
        GUILayout.EndArea();
        GUI.Label(new Rect(0, m_NamePos.y + 50, m_NamePos.width, m_NamePos.height), "按下F1顯示直線");
        GUI.Label(new Rect(0, m_NamePos.y + 100, m_NamePos.width, m_NamePos.height), "按下F2顯示曲線");
        GUI.Label(new Rect(0, m_NamePos.y + 150, m_NamePos.width, m_NamePos.height), "按下滑鼠右鍵回上一步");
        GUI.Label(new Rect(0, m_NamePos.y + 200, m_NamePos.width, m_NamePos.height), "按下F4停止線條跟隨畫鼠");
        GUI.Label(new Rect(0, m_NamePos.y + 250, m_NamePos.width, m_NamePos.height), "按下NODE按鈕產生結點,再按一次取消節點狀態,節點狀態按右鍵取消上一個節點");
    }

    //把檔案路徑轉為unity資料夾
    protected string FilePathToAssetPath(string iPath)
    {
        // Keeps everything from the first "Assets" onward, e.g. "C:/Proj/Assets/Maps/a.prefab"
        // becomes "Assets/Maps/a.prefab"; if the text is absent, IndexOf gives -1 and Substring
        // throws ArgumentOutOfRangeException.
        int findPachLength = iPath.IndexOf("Assets");
        string tOutPut = iPath.Substring(findPachLength, iPath.Length - findPachLength);

        return tOutPut;
    }

    //讀取路徑資料
    private void LoadPathData()
    {
        if (GUI.Button(m_LoadPos, "Load"))
        {
        }
    }
}
