/*
 * Holds inspector-tuned values for the scrolling minigame and spawns boxes from two weighted
 * prefab tables, P and N. GetPBox and GetNBox pick an entry by weight and instantiate its prefab.
 * They set its speed (base plus a difficulty bonus), score, pickup offset and a serial number.
 * Both tables share one serial counter, so numbers are unique across every box this component
 * spawns. The remaining fields are only read back through getters.
 */
using UnityEngine;

public class ScrollRunSetting : MonoBehaviour {

    [SerializeField]
    private int     m_MoveSpeed_BG = -50;

    [SerializeField]
    private int     m_MoveSpeed_Player = 10;

    [SerializeField]
    private float   m_PBoxCycle = 0.333f;
    [SerializeField]
    private float   m_NBoxCycle = 0.333f;

    [System.Serializable]
    public class BoxData {
        [SerializeField]
        private ScrollRun_Box           m_Prefab;
        [SerializeField]
        private Vector2                 m_GetDiff;
        [SerializeField]
        private int                     m_Weights = 1;
        [SerializeField]
        private int                     m_Speed = 10;
        [SerializeField]
        private int                     m_Score = 50;


        public ScrollRun_Box prefab {
            get { return m_Prefab; }
        }
        public int weights {
            get { return m_Weights; }
        }
        public int speed {
            get { return m_Speed; }
        }
        public int score {
            get { return m_Score; }
        }
        public Vector2 getDiff {
            get { return m_GetDiff; }
        }
    }
    
    [SerializeField]
    private BoxData[]       m_PBox;
    [SerializeField]
    private BoxData[]       m_NBox;
    
    [SerializeField]        private int     m_ComboAdd;
    [SerializeField]        private int     m_ComboLimit;
    
    [SerializeField]    private int     m_Hard_1_Speed;
    [SerializeField]        private int     m_Hard_2_Speed;
    [SerializeField]    private int     m_Hard_3_Speed;

    [SerializeField]    private float     m_Hard_1_Cycle;
    [SerializeField]        private float     m_Hard_2_Cycle;
    [SerializeField]    private float     m_Hard_3_Cycle;

    /// <summary>
    /// Next serial number given to a spawned box; it starts at 0 and only increases.
    /// </summary>
    private int     m_Number;


    public int moveSpeed_BG {
        get { return m_MoveSpeed_BG; }
    }
    public int moveSpeed_Player {
        get { return m_MoveSpeed_Player; }
    }

    public float pBoxCycle {
        get { return m_PBoxCycle; }
    }
    public float nBoxCycle {
        get { return m_NBoxCycle; }
    }

    public int comboAdd {
        get { return m_ComboAdd; }
    }

    public int comboLimit {
        get { return m_ComboLimit; }
    }

    public int hard_1_Speed {
        get { return m_Hard_1_Speed; }
    }
    public int hard_2_Speed {
        get { return m_Hard_2_Speed; }
    }
    public int hard_3_Speed {
        get { return m_Hard_3_Speed; }
    }

    public float hard_1_Cycle {
        get { return m_Hard_1_Cycle; }
    }
    public float hard_2_Cycle {
        get { return m_Hard_2_Cycle; }
    }
    public float hard_3_Cycle {
        get { return m_Hard_3_Cycle; }
    }

    public ScrollRun_Box GetPBox(GameSpecialUIManager.EHard hard = 0) {
        if (m_PBox == null || m_PBox.Length == 0) {
            return null;
        }

        // The total weight counts only entries that have a prefab, which are the same entries the
        // pick loop below can select.
        int _max = 0;
        for (int i = 0; i < m_PBox.Length; i++) {
            if (m_PBox[i] == null) {
                continue;
            }

            if (m_PBox[i].prefab == null) {
                continue;
            }

            _max += m_PBox[i].weights; 
        }

        // The integer Random.Range excludes its max, so _ran lies in 0.._max-1. With weights 1, 3
        // and 2, _max is 6. A _ran of 2 fails the first entry (2 < 1 is false) and becomes 1, then
        // 1 < 3 picks the second entry. Each entry therefore wins with probability weight / total.
        int _ran = Random.Range(0, _max);
        for (int i = 0; i < m_PBox.Length; i++) {
            if (m_PBox[i] == null) {
                continue;
            }

            if (m_PBox[i].prefab == null) {
                continue;
            }

            if (_ran < m_PBox[i].weights) {
                ScrollRun_Box _go = (Instantiate(m_PBox[i].prefab) as ScrollRun_Box);
                // The final speed is the entry's base speed plus the difficulty adjustment, for
                // example 10 + hard_2_Speed at Level_2.
                _go.SetSpeed(m_PBox[i].speed + GetSpeedAdjust(hard));
                _go.SetScore(m_PBox[i].score);
                _go.SetGetDiff(m_PBox[i].getDiff);
                _go.number = m_Number;
                m_Number++;

                return _go;
            }

            _ran -= m_PBox[i].weights;
        }

        // Reached only if nothing was picked, such as when no entry has a prefab or all weights
        // are zero (then _max and _ran are 0 and 0 < 0 never holds).
        return null;
    }

    /// <summary>
    /// Same weighted pick as GetPBox but over the N table; it advances the same serial counter.
    /// </summary>
    public ScrollRun_Box GetNBox(GameSpecialUIManager.EHard hard = 0) {
        if (m_NBox == null || m_NBox.Length == 0) {
            return null;
        }

        int _max = 0;
        for (int i = 0; i < m_NBox.Length; i++) {
            if (m_NBox[i] == null) {
                continue;
            }

            if (m_NBox[i].prefab == null) {
                continue;
            }

            _max += m_NBox[i].weights; 
        }

        int _ran = Random.Range(0, _max);
        for (int i = 0; i < m_NBox.Length; i++) {
            if (m_NBox[i] == null) {
                continue;
            }

            if (m_NBox[i].prefab == null) {
                continue;
            }

            if (_ran < m_NBox[i].weights) {
                ScrollRun_Box _go = (Instantiate(m_NBox[i].prefab) as ScrollRun_Box);
                _go.SetSpeed(m_NBox[i].speed + GetSpeedAdjust(hard));
                _go.SetScore(m_NBox[i].score);
                _go.SetGetDiff(m_NBox[i].getDiff);
                _go.number = m_Number;
                m_Number++;
                return _go;
            }

            _ran -= m_NBox[i].weights;
        }

        return null;
    }

    /// <summary>
    /// Any difficulty other than the three levels adds no speed.
    /// </summary>
    private int GetSpeedAdjust(GameSpecialUIManager.EHard hard) {
        switch (hard) {
            case GameSpecialUIManager.EHard.Level_1:
                return hard_1_Speed;
            case GameSpecialUIManager.EHard.Level_2:
                return hard_2_Speed;
            case GameSpecialUIManager.EHard.Level_3:
                return hard_3_Speed;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns the score of the first P entry whose prefab is a Life box, or 0 when there is none.
    /// </summary>
    public int GetLifeScore() {
        if (m_PBox == null) {
            return 0;
        }

        for (int i = 0; i < m_PBox.Length; i++) {
            if (m_PBox[i] == null) {
                continue;
            }

            if (m_PBox[i].prefab == null) {
                continue;
            }

            if (m_PBox[i].prefab.boxType == ScrollRun_Box.EBoxType.Life) {
                return m_PBox[i].score;
            }
        }

        return 0;
    }
}
