/*
 * Holds inspector-set tables of pipe box kinds and button kinds with weights, plus per-difficulty
 * speed offsets and a MapPathData asset. Initial must run before the pick methods, since it sums
 * the weights that bound their random draw; it adds to the existing totals, so a second call
 * counts every weight again. GetPipeBoxData and GetPipBtnData make a weighted random pick and
 * configure the instance passed in. GetPath, GetNode and GetBornAndEndPos turn the asset's point
 * lists into new lists in the parent's frame, with z set to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PipeSetting : MonoBehaviour
{
    [SerializeField]
    private MapPathData m_MapPathData; //取得地圖路徑資料
    /// <summary>
    /// One inspector row for a box kind: its weight sets its share of the draw, and its speed range
    /// plus the difficulty offset sets its speed.
    /// </summary>
    [System.Serializable]
    public class PipeBoxData
    {
        [SerializeField]
        private int e_BoxType; //此管線所要隨機到的種類
        [SerializeField]
        private int m_Parameter; //產生管線後所需參數(如果是多重管線，則此參數會傳到該管線所存放的數量)
        [SerializeField]
        private int m_Weights; //該種類的管線所佔的比重

        [SerializeField]
        private float m_SpeedMax; //該管線可存在最大速度
        [SerializeField]
        private float m_SpeedMin; //該管線可存在最小速度

        [SerializeField]
        private string m_SpriteName;//該管線所需要顯示的圖型

        [SerializeField]
        public bool m_IsAddTime; //該管線是否增加時間

        public float SpeedMax
        {
            get { return this.m_SpeedMax; }
        }
        public float SpeedMin
        {
            get { return this.m_SpeedMin; }
        }
        public int BoxType
        {
            get { return this.e_BoxType; }
        }
        public int weights
        {
            get { return this.m_Weights; }
        }
        public int Parameter
        {
            get { return this.m_Parameter; }
        }
        public string SpriteName
        {
            get { return this.m_SpriteName; }
        }
        public bool IsAddTime
        {
            get { return this.m_IsAddTime; }
        }

    }

    /// <summary>
    /// Inspector row for a button kind; only kind, weight and sprite name are passed on to the
    /// button.
    /// </summary>
    [System.Serializable]
    public class PipeBtnData
    {
        [SerializeField]
        private int e_BoxType;  //按鈕管線種類
        [SerializeField]
        private int m_Weights; //出現該按鈕管線的機率
        [SerializeField]
        private string m_SpriteName;//該按鈕管線所需要顯示的圖形

        public int BoxType
        {
            get { return this.e_BoxType; }
        }
        public int weights
        {
            get { return this.m_Weights; }
        }
        public string SpriteName
        {
            get { return this.m_SpriteName;}
        }
    }

    [SerializeField]
    private int m_ComboAdd; //數到幾個管子時，額外增加分數
    [SerializeField]
    private int m_ComboLimit; //大於幾個管子時，只加上最多增加分數
    [SerializeField]
    private int m_PledgeAddTime; //準備物件用來增加追加時間

    [SerializeField]
    private float m_Speed_1_Base; //普通難度的速度增減
    [SerializeField]
    private float m_Speed_2_Base; //困難難度的速度增減
    [SerializeField]
    private float m_Speed_3_Base; //極限難度的速度增減

    [SerializeField]
    private float m_Create_1_Speed; //DeCreate生成速度
    [SerializeField]
    private float m_Create_2_Speed;
    [SerializeField]
    private float m_Create_3_Speed;

    [SerializeField]
    private PipeBoxData[] m_PBoxs; //管線種類表
    [SerializeField]
    private PipeBtnData[] m_PBtns; //按鈕管線種類表

    /// <summary>
    /// Filled only by Initial; before it runs both totals are zero.
    /// </summary>
    private int m_BoxWeights; //管線總比重
    private int m_BtnWeights; //按鈕管線總比重

    public int pledgeAddTime
    {
        get { return this.m_PledgeAddTime; }
    }
    public float Create_1_Speed
    {
        get { return this.m_Create_1_Speed; }
    }
    public float Create_2_Speed
    {
        get { return this.m_Create_2_Speed; }
    }
    public float Create_3_Speed
    {
        get { return this.m_Create_3_Speed; }
    }
    public int comboAdd
    {
        get { return this.m_ComboAdd; }
    }
    public int comboLimit
    {
        get { return this.m_ComboLimit; }
    }
    
    public PipeBoxData[] PBoxs
    {
        get { return this.m_PBoxs; }
    }
    public PipeBtnData[] PBtns
    {
        get { return this.m_PBtns; }
    }
    public MapPathData MapPathData
    {
        get { return this.m_MapPathData; }
    }


    //讀入路徑資料
    public void Initial()
    {
        // Null rows are skipped here and in the pick loops, so the totals match the rows that can
        // be picked.
        for (int i = 0; i < m_PBoxs.Length; i++)
        {
            if (m_PBoxs[i] == null)
            {
                continue;
            }
            m_BoxWeights += m_PBoxs[i].weights;
        }

        for (int i = 0; i < m_PBtns.Length; i++)
        {
            if (m_PBtns[i] == null)
            {
                continue;
            }
            m_BtnWeights += m_PBtns[i].weights;
        }
    }
    
    //增加管線功能
    public Pipe_Box GetPipeBoxData(Pipe_Box iPipeBox, GameSpecialUIManager.EHard iHard = GameSpecialUIManager.EHard.Level_1)
    {
        // An empty or missing table returns null without touching the passed instance.
        if (m_PBoxs == null || m_PBoxs.Length == 0)
        {
            return null;
        }

        //權重隨機，總比重隨機挑選
        int randomIndex = UnityEngine.Random.Range(0, m_BoxWeights);

        //依隨機權重盒子比重，當drawNumber小於個人權重，則選取該物品
        for (int i = 0; i < m_PBoxs.Length; i++)
        {
            if (m_PBoxs[i] == null)
            {
                continue;
            }

            // Integer Random.Range excludes its maximum, so the draw runs from 0 to total-1.
            // Example: weights 3, 5, 2 (total 10) and a draw of 6: 6 is not below 3, so it drops
            // to 3, which is below 5, and the second row wins; each row wins with probability
            // weight/total.
            if (randomIndex < m_PBoxs[i].weights)
            {
                // The float Random.Range includes both ends, and the difficulty offset is added
                // afterward, so the final speed can fall outside the row's range.
                float tempSpeed = UnityEngine.Random.Range(m_PBoxs[i].SpeedMin, m_PBoxs[i].SpeedMax);
                tempSpeed += GetBoxSpeedAdjust(iHard);
                iPipeBox.Initial(m_PBoxs[i].BoxType, tempSpeed, m_PBoxs[i].Parameter, m_PBoxs[i].SpriteName, m_PBoxs[i].IsAddTime);
                return iPipeBox;
            }

            //否則減少個人權重，使總比重不斷縮小
            randomIndex -= m_PBoxs[i].weights;
        }

        // Reached when no row's weight exceeds the remaining draw, for example when every weight
        // is zero.
        return null;
    }

    
    //增加按鈕管線功能
    public Pipe_Btn GetPipBtnData(Pipe_Btn iPipeBtn, int index = int.MaxValue)
    {
        //管線不合法的話離開
        if (m_PBtns == null || m_PBtns.Length == 0)
        {
            return null;
        }

        //如果索引比陣列小，則傳一定的值
        if (index < m_PBtns.Length)
        {
            // An index inside the table picks that row directly, ignoring weights; the
            // int.MaxValue default never qualifies, so callers that omit it get the weighted pick.
            iPipeBtn.Initial(m_PBtns[index].BoxType, m_PBtns[index].SpriteName);
            return iPipeBtn;
        }


        //權重隨機，總比重隨機挑選
        int randomIndex = UnityEngine.Random.Range(0, m_BtnWeights);

        //依隨機權重盒子比重，當drawNumber小於個人權重，則選取該物品
        for (int i = 0; i < m_PBtns.Length; i++)
        {
            if (m_PBtns[i] == null)
            {
                continue;
            }

            // The same weighted walk as in GetPipeBoxData, using the button total.
            if (randomIndex < m_PBtns[i].weights)
            {
                iPipeBtn.Initial(m_PBtns[i].BoxType, m_PBtns[i].SpriteName);
                return iPipeBtn;
            }

            //否則減少個人權重，使總比重不斷縮小
            randomIndex -= m_PBtns[i].weights;
        }

        return null;
    }

    //取得管線路徑
    public List<Vector3> GetPath(Transform iParent)
    {
        //如果沒有地圖檔沒有設定好，則離開
        if (m_MapPathData == null || m_MapPathData.m_Path == null || m_MapPathData.m_Path.Count == 0)
        {
            // Returns null for missing or empty data or no parent; otherwise it returns a new
            // list, so callers can change it without touching the asset.
            return null;
        }
        //如果父物件是空的話則離開
        if (iParent == null)
        {
            return null;
        }
        List<Vector3> iPath = new List<Vector3>();
        //設定逆向量(相對座標)
        for (int i = 0; i < m_MapPathData.m_Path.Count; i++)
        {
            // InverseTransformVector undoes the parent's rotation and scale but not its position.
            // Example: with uniform scale 2 and no rotation, (4, 2, 5) becomes (2, 1, 2.5), and
            // the next step makes it (2, 1, 0).
            Vector3 localPos = iParent.InverseTransformVector(m_MapPathData.m_Path[i]);
            //讓他自己的Z軸為0，以便配合遊戲本體的Z軸
            localPos = localPos - new Vector3(0, 0, localPos.z);
            iPath.Add(localPos);
        }

        return iPath;
    }

    //取得管線結點
    public List<Vector3> GetNode(Transform iParent)
    {
        //如果沒有地圖檔沒有設定好，則離開
        if (m_MapPathData == null || m_MapPathData.m_Node == null || m_MapPathData.m_Node.Count == 0)
        {
            return null;
        }
        //如果沒有父物件，則離開
        if (iParent == null)
        {
            return null;
        }

        List<Vector3> iPath = new List<Vector3>();
        //結點設定結點(相對座標)
        for (int i = 0; i < m_MapPathData.m_Node.Count; i++)
        {
            // The same conversion as GetPath, applied to the node list.
            Vector3 localPos = iParent.InverseTransformVector(m_MapPathData.m_Node[i]);
            //讓他自己的Z軸為0，以便配合遊戲本體的Z軸
            localPos = localPos - new Vector3(0, 0, localPos.z);
            iPath.Add(localPos);
        }
        return iPath;
    }
    
    //取得管線出生與結束地點
    public List<Vector3> GetBornAndEndPos(Transform iParent)
    {
        //如果沒有地圖檔沒有設定好，則離開
        if (m_MapPathData == null ||  m_MapPathData.m_Born == null || m_MapPathData.m_Born.Count == 0)
        {
            return null;
        }
        //如果沒有父物件，則離開
        if (iParent == null)
        {
            return null;
        }

        List<Vector3> iPath = new List<Vector3>();
        //管線生出地點或結束地點(相對座標)
        for (int i = 0; i < m_MapPathData.m_Born.Count; i++)
        {
            // The same conversion as GetPath, applied to the start and end points.
            Vector3 localPos = iParent.InverseTransformVector(m_MapPathData.m_Born[i]);
            //讓他自己的Z軸為0，以便配合遊戲本體的Z軸
            localPos = localPos - new Vector3(0, 0, localPos.z);
            iPath.Add(localPos);
        }
        return iPath;
    }

    //可依遊戲難度，調整速度增減
    float GetBoxSpeedAdjust(GameSpecialUIManager.EHard hard)
    {
        // Any difficulty other than the three listed gets no speed offset.
        switch(hard)
        {
            case GameSpecialUIManager.EHard.Level_1:
                return m_Speed_1_Base;
            case GameSpecialUIManager.EHard.Level_2:
                return m_Speed_2_Base;
            case GameSpecialUIManager.EHard.Level_3:
                return m_Speed_3_Base;

        }

        return 0f;
    }
}
