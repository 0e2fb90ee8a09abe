/*
 * A single box in the gift rain game, either falling or shot upward. The manager sets its speed,
 * floor, catch tolerance, characters and callbacks, then calls Fall. Update then moves it down
 * each frame and reports the first character it overlaps through the get callback. Once below the
 * invalid line, it reports a miss and fades out. Shoot instead animates a quick rise and then
 * destroys the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftRain_Box : MonoBehaviour
{
    public enum EBoxType
    {
        Gife,
        Speed,
        Bomb
    }

    [SerializeField]
    EBoxType m_BoxType;

    int m_Speed;

    float m_BottomDestroy;

    Vector2 m_GetDiff;

    GiftRain_Character[] m_Characters;

    float m_BottomInvalid;

    UISprite m_UISpr;

    GiftRainUIManager.OnGetBoxHandler m_OnGet;
    GiftRainUIManager.OnGetBoxHandler m_OnInvalid;
    bool m_IsFalling;
    Transform m_SelfTrans;
    bool m_Got;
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
    /// Boxes below bottom + 120 can no longer be caught; for example, a bottom of -400 puts that
    /// line at -280.
    /// </summary>
    public void setBottom(float bottom)
    {
        m_BottomDestroy = bottom;
        m_BottomInvalid = bottom + 120;
    }

    public void SetGetDiff(Vector2 diff)
    {
        m_GetDiff = diff;
    }

    public void SetCheckCharacter(GiftRain_Character[] characters)
    {
        m_Characters = characters;
    }

    public void SetCallBack(GiftRainUIManager.OnGetBoxHandler onGet, GiftRainUIManager.OnGetBoxHandler onInvalid)
    {
        m_OnGet = onGet;
        m_OnInvalid = onInvalid;
    }

    public bool isInvalid { get; private set; }

    void Awake()
    {
        m_SelfTrans = transform;
        m_UISpr = GetComponentInChildren<UISprite>();
    }

    /// <summary>
    /// The coroutine runs on the application object, not on this box.
    /// </summary>
    public void Shoot()
    {
        SWDApplication.instance.StartCoroutine(ExecuteShoot());
    }

    /// <summary>
    /// t grows by ten per second, so the box rises 300 units in about 0.1 seconds and is then
    /// destroyed.
    /// </summary>
    IEnumerator ExecuteShoot()
    {
        gameObject.SetActive(true);
        Vector3 initPoint = m_SelfTrans.localPosition;
        Vector3 destPoint = m_SelfTrans.localPosition + new Vector3(0, 300, 0);
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 10;
            m_SelfTrans.localPosition = Vector3.Lerp(initPoint, destPoint, t);
            yield return 0;
        }

        GameObject.Destroy(gameObject);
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

    void Update()
    {
        if (!m_IsFalling)
        {
            return;
        }

        // Speed is in local units per second, downward.
        m_SelfTrans.localPosition += new Vector3(0, -m_Speed * Time.deltaTime, 0);

        // Below the invalid line the sprite fades at 3.3 alpha per second, about 0.3 seconds from
        // full, and the box is destroyed at zero. The miss is reported only once.
        if (m_SelfTrans.localPosition.y < m_BottomInvalid)
        {
            if (m_UISpr != null)
            {
                m_UISpr.alpha -= Time.deltaTime * 3.3f;
                if (m_UISpr.alpha <= 0)
                {
                    GameObject.Destroy(gameObject);
                    return;
                }
            }
            if (!isInvalid)
            {
                isInvalid = true;
                if (m_OnInvalid != null)
                {
                    m_OnInvalid(this, null);
                }
            }
        }
        else
        {
            if (m_Characters == null)
            {
                return;
            }
            // m_Got latches after the first catch so the callback fires only once, and the first
            // character in array order wins a tie.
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
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Rectangular test on x and y only; both distances must be within m_GetDiff.
    /// </summary>
    bool CheckGet(Vector2 position1, Vector2 position2)
    {
        if (Mathf.Abs(position1.x - position2.x) <= m_GetDiff.x &&
            Mathf.Abs(position1.y - position2.y) <= m_GetDiff.y)
        {
            return true;
        }

        return false;
    }
}
