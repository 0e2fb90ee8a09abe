/*
 * Holds inspector-set tuning for the gopher game: combo bonus, spawn cycles, per-difficulty
 * offsets, the add-time count and two pools of box entries. The manager reads the numbers through
 * read-only properties, draws positive boxes with GetPBox and negative ones with GetNBox. The
 * untyped draws favour entries in proportion to their weights, while the typed GetNBox overload
 * picks uniformly among entries of one type. Null entries are skipped in every draw, and an empty
 * or missing pool yields null.
 */
#region Head

using UnityEngine;
using System.Collections.Generic;

#endregion

#region Info

/// <summary>
/// Info: 糖果國-地鼠遊戲設定
/// </summary>

#endregion

public class GophersSetting : MonoBehaviour
{
    /// <summary>
    /// One spawnable box entry: its type, a parameter the manager reads as score for gifts and bad
    /// boxes and as seconds for add-time boxes, a sprite name, a lifetime range and a draw weight.
    /// </summary>
    [System.Serializable]
    public class GophersUI_BoxData
    {
        #region 欄位

        /// <summary>
        /// 禮物類別
        /// </summary>
        [SerializeField]
        private GophersUI_Box.EBoxType m_BoxType;

        /// <summary>
        /// 參數
        /// </summary>
        [SerializeField]
        private int m_Parameter;

        /// <summary>
        /// 圖片名稱
        /// </summary>
        [SerializeField]
        private string m_SpriteName;

        /// <summary>
        /// 壽命下限
        /// </summary>
        [SerializeField]
        private float m_LifeFloor;

		/// <summary>
        /// 壽命上限
        /// </summary>
        [SerializeField]
		private float m_LifeCeil;


        /// <summary>
        /// 權重
        /// </summary>
        [SerializeField]
        private int m_Weights;
        #endregion

        #region 屬性

        /// <summary>
        /// 禮物類別
        /// </summary>
        public GophersUI_Box.EBoxType boxType
        {
            get { return m_BoxType; }
        }

        /// <summary>
        /// 參數
        /// </summary>
        public int parameter
        {
            get { return m_Parameter; }
        }

        /// <summary>
        /// 圖片名稱
        /// </summary>
        public string spriteName
        {
            get { return m_SpriteName; }
        }

        /// <summary>
        /// 壽命下限
        /// </summary>
        public float lifeFloor
        {
            get { return m_LifeFloor; }
        }

		/// <summary>
		/// 壽命上限
		/// </summary>
		public float lifeCeil
		{
			get { return m_LifeCeil; }
		}


        /// <summary>
        /// 權重
        /// </summary>
        public int weights
        {
            get { return m_Weights; }
        }

        #endregion
    }


    #region 欄位

    /// <summary>
    /// 額外加成設定
    /// </summary>
    [SerializeField]
    private int m_ComboAdd;

    /// <summary>
    /// 額外加成上限
    /// </summary>
    [SerializeField]
    private int m_ComboLimit;

    /// <summary>
    /// 正向物件週期
    /// </summary>
    [SerializeField]
    private float m_PBoxCycle = 0.5f;

    /// <summary>
    /// 正向物件資料
    /// </summary>
    [SerializeField]
    private GophersUI_BoxData[] m_PBox;

    /// <summary>
    /// 反向物件週期
    /// </summary>
    [SerializeField]
    private float m_NBoxCycle = 7.0f;

    /// <summary>
    /// 反向物件資料
    /// </summary>
    [SerializeField]
    private GophersUI_BoxData[] m_NBox;

    /// <summary>
    /// 壽命差(難度1)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_1_Life;

    /// <summary>
    /// 壽命差(難度2)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_2_Life;

    /// <summary>
    /// 壽命差(難度3)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_3_Life;

    /// <summary>
    /// 週期差(難度1)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_1_Cycle;

    /// <summary>
    /// 週期差(難度2)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_2_Cycle;

    /// <summary>
    /// 週期差(難度3)(正向物件)
    /// </summary>
    [SerializeField]
    private float m_Hard_3_Cycle;

    /// <summary>
    /// Number of add-time boxes the manager schedules across a round; zero or less schedules none.
    /// </summary>
    [SerializeField]
    private int m_PledgeAddTime;//小福卡
    public int pledgeAddTime{get { return m_PledgeAddTime; }}

    #endregion

    #region 屬性

    /// <summary>
    /// 額外加成
    /// </summary>
    public int comboAdd
    {
        get { return m_ComboAdd; }
    }

    /// <summary>
    /// 額外加成上限
    /// </summary>
    public int comboLimit
    {
        get { return m_ComboLimit; }
    }

    /// <summary>
    /// 正向週期
    /// </summary>
    public float pBoxCycle
    {
        get { return m_PBoxCycle; }
    }

    /// <summary>
    /// 反向週期
    /// </summary>
    public float nBoxCycle
    {
        get { return m_NBoxCycle; }
    }

    /// <summary>
    /// 壽命差(難度1)(正向物件)
    /// </summary>
    public float hard_1_Life
    {
        get { return m_Hard_1_Life; }
    }

    /// <summary>
    /// 壽命差(難度2)(正向物件)
    /// </summary>
    public float hard_2_Life
    {
        get { return m_Hard_2_Life; }
    }

    /// <summary>
    /// 壽命差(難度3)(正向物件)
    /// </summary>
    public float hard_3_Life
    {
        get { return m_Hard_3_Life; }
    }

    /// <summary>
    /// 週期差(難度1)(正向物件)
    /// </summary>
    public float hard_1_Cycle
    {
        get { return m_Hard_1_Cycle; }
    }

    /// <summary>
    /// 週期差(難度2)(正向物件)
    /// </summary>
    public float hard_2_Cycle
    {
        get { return m_Hard_2_Cycle; }
    }

    /// <summary>
    /// 週期差(難度3)(正向物件)
    /// </summary>
    public float hard_3_Cycle
    {
        get { return m_Hard_3_Cycle; }
    }

    #endregion

    #region 方法

    /// <summary>
    /// 取正向物件
    /// </summary>
    public GophersUI_BoxData GetPBox()
    {
        // 沒資料
        if (m_PBox == null || m_PBox.Length == 0) { return null; }

        // 算總權重
        int weights = 0;

        // First pass sums the weights of non-null entries; weights 3, 1 and 6 give a total of 10.
        for (int i = 0; i < m_PBox.Length; i++)
        {
            if (m_PBox[i] == null) { continue; }

            weights += m_PBox[i].weights;
        }

        // 產出亂數
        int rand = UnityEngine.Random.Range(0, weights);

        // 開始檢查每一筆權重，看看亂數是否取中
        for (int i = 0; i < m_PBox.Length; i++)
        {
            // Second pass walks the same order, subtracting each weight until rand falls inside
            // one: with weights 3, 1, 6 and rand 5, the first two leave 1, which is below 6, so
            // the third entry wins; each entry's chance is its weight over the total.
            if (m_PBox[i] == null) { continue; }

            // 亂數中
            if (rand < m_PBox[i].weights)
            {
                return m_PBox[i];
            }
            // 亂數未中
            else
            {
                rand -= m_PBox[i].weights;
            }
        }

        // Reached only when rand never falls inside a weight, for example when every weight is
        // zero, the total is 0 and Random.Range(0, 0) yields 0.
        return null;
    }

    /// <summary>
    /// 取反向物件
    /// </summary>
    public GophersUI_BoxData GetNBox()
    {
        // 沒資料
        if (m_NBox == null || m_NBox.Length == 0) { return null; }

        // 算總權重
        int weights = 0;

        // Same two-pass weighted draw as GetPBox, over the negative pool.
        for (int i = 0; i < m_NBox.Length; i++)
        {
            if (m_NBox[i] == null) { continue; }

            weights += m_NBox[i].weights;
        }

        // 產出亂數
        int rand = UnityEngine.Random.Range(0, weights);

        // 開始檢查每一筆權重，看看亂數是否取中
        for (int i = 0; i < m_NBox.Length; i++)
        {
            if (m_NBox[i] == null) { continue; }

            // 亂數中
            if (rand < m_NBox[i].weights)
            {
                return m_NBox[i];
            }
            // 亂數未中
            else
            {
                rand -= m_NBox[i].weights;
            }
        }

        // Reached under the same conditions as the null return in GetPBox.
        return null;
    }

    /// <summary>
    /// Ignores weights and picks uniformly among negative entries whose type matches; returns null
    /// when none matches, so the caller spawns no box of that type.
    /// </summary>
    public GophersUI_BoxData GetNBox(GophersUI_Box.EBoxType type)
    {
        // 沒資料
        if (m_NBox == null || m_NBox.Length == 0) { return null; }

        // 記錄指定類別資料
        List<GophersUI_BoxData> boxDatas = new List<GophersUI_BoxData>();

        for (int i = 0; i < m_NBox.Length; i++)
        {
            if (m_NBox[i] != null && m_NBox[i].boxType == type)
            {
                boxDatas.Add(m_NBox[i]);
            }
        }

        if (boxDatas.Count > 0)
        {
           // The integer overload of Random.Range excludes its upper bound, so the index stays
           // inside the list.
           return boxDatas[Random.Range(0, boxDatas.Count)];
        }

        return null;
    }

    #endregion
}
