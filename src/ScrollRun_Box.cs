/*
 * A box that, once Fall is called, moves left by m_Speed local units per second and each frame
 * tests the characters given to it for contact. Contact within m_GetDiff on both axes raises the
 * get callback once. Passing the x limit set by SetEnd raises the invalid callback once and ends
 * contact checks. The manager sets position, end, characters and callbacks before Fall; Stop and
 * Fall pause and resume movement, and Shoot plays a short rise before destroying the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollRun_Box : MonoBehaviour
{

    public enum EBoxType
    {
        Gife,

        Life,

        Bomb,

    }

    [SerializeField]
    private EBoxType m_BoxType;

    private int m_Speed;

    private float m_BottomDestroy;

     

    private Vector2 m_GetDiff;

    private ScrollRun_Character[] m_Characters;
    private float m_LeftInvalid;

    private UISprite m_UISpr;

    private ScrollRunUIManager.OnGetBoxHandler m_OnGet;
    private ScrollRunUIManager.OnGetBoxHandler m_OnInvalid;

    private bool m_IsFalling;
    private Transform m_SelfTrans;
    /// <summary>
    /// Set on first contact so that the get callback fires only once.
    /// </summary>
    private bool m_Got;

    public EBoxType boxType
    {
        get { return m_BoxType; }
    }

    public int number { get; set; }

    public int score { get; private set; }

    public void SetSpeed(int speed)
    {
        m_Speed = speed;
    }

    public void SetScore(int score)
    {
        this.score = score;
    }

    /// <summary>
    /// The invalid limit sits 200 units before the end. Example: an end of -690 gives a limit of
    /// -490.
    /// </summary>
    public void SetEnd(float end)
    {
        m_BottomDestroy = end;

        m_LeftInvalid = end + 200f;
    }
   

    public void SetGetDiff(Vector2 diff)
    {
        m_GetDiff = diff;
    }

    public void SetCheckCharacter(ScrollRun_Character[] characters)
    {
        m_Characters = characters;
    }

    public void SetCallBack(ScrollRunUIManager.OnGetBoxHandler onGet, ScrollRunUIManager.OnGetBoxHandler onInvalid)
    {
        m_OnGet = onGet;

        m_OnInvalid = onInvalid;
    }

    public bool isInvalid { get; private set; }
    #region  Unity static functino
    private void Awake()
    {
        m_SelfTrans = transform;
        m_UISpr = GetComponentInChildren<UISprite>();
    }

    #endregion

    public void Shoot()
    {
        SWDApplication.instance.StartCoroutine(ExecuteShoot());
    }

    /// <summary>
    /// Rises 100 units over about 0.1 seconds, since t grows by ten per second, then destroys the
    /// box. It runs on the application object.
    /// </summary>
    private IEnumerator ExecuteShoot()
    {
        gameObject.SetActive(true);

        Vector3 initPoint = m_SelfTrans.localPosition;
        Vector3 destPoint = m_SelfTrans.localPosition + new Vector3(0f, 100f, 0f);

        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime * 10f;

            m_SelfTrans.localPosition = Vector3.Lerp(initPoint, destPoint, t);
            yield return 0;
        }

        Destroy(gameObject);
    }

    public void Fall()
    {
        gameObject.SetActive(true);

        m_IsFalling = true;
    }

    public void Stop()
    {
        m_IsFalling = false;
    }

    private void Update()
    {
        if (m_IsFalling)
        {
            // A positive speed moves the box left.
            m_SelfTrans.localPosition += new Vector3(-m_Speed * Time.deltaTime, 0f, 0f);

            // Checked before contact, so a box past the limit can no longer be collected; the
            // callback passes null as the character.
            if (m_SelfTrans.localPosition.x < m_LeftInvalid)
            {
                if (!isInvalid)
                {
                    isInvalid = true;

                    if (m_OnInvalid != null)
                    {
                        m_OnInvalid(this, null);
                    }

                }

                return;
            }

            if (m_Characters == null)
            {
                return;
            }

            if (m_Got)
            {
                return;
            }

            for (int i = 0; i < m_Characters.Length; i++)
            {
                if (m_Characters[i] == null)
                {
                    continue;
                }

                if (CheckGet(m_Characters[i].transform.localPosition, m_SelfTrans.localPosition))
                {
                    m_Got = true;

                    if (m_OnGet != null)
                    {
                        m_OnGet(this, m_Characters[i]);
                    }

                    return;
                }
            }
        }
    }

    /// <summary>
    /// The Vector3 positions convert to Vector2, which drops z. Example: with a tolerance of (40,
    /// 30), a character at (0, 0) and a box at (35, -20) count as touching.
    /// </summary>
    private bool CheckGet(Vector2 position1, Vector2 position2)
    {
        if ((Mathf.Abs(position1.x - position2.x) <= m_GetDiff.x) && (Mathf.Abs(position1.y - position2.y) <= m_GetDiff.y))
        {
            return true;
        }

        return false;
    }

}
