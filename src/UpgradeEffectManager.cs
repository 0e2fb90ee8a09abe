/*
 * Keeps one static instance that stages the level-up scene and later puts it back. Play hides
 * disableGOs, poses the avatar and raises the avatar camera, recording what it changes, then
 * instantiates the UpgradeEffect prefab. MoveRole animates the avatar and plays the level-up
 * sound, and Exit undoes the changes through Recover. playFinished becomes false in Execute and
 * true in OnPlayFinished, and OnExit reports it so that the popup's clicks wait for playback to
 * end.
 */
using System.Collections;
using UnityEngine;

public class UpgradeEffectManager : MonoBehaviour
{
    Camera avatarCamera;
    /// <summary>
    /// Set in Awake, so the last manager to wake receives every static call.
    /// </summary>
    static UpgradeEffectManager instance;

    [SerializeField]
    GameObject[] disableGOs;
    [SerializeField]
    AudioClip levelUpClip;

    private bool[] disableGOsInit;
    private GameObject uiGO;

    bool avatarInit;
    bool playFinished = true;

    Vector3 m_InitPosition;
    Vector3 m_InitScale;

    void Awake()
    {
        instance = this;
    }

    public static void Play()
    {
        if (instance != null)
        {
            instance.Execute();
        }
    }

    void Execute()
    {
        // Only one popup is created per manager, because uiGO is never cleared here; later Play
        // calls return at this point.
        if (uiGO != null)
            return;

        GameObject startGO = ResourceManager.Instance.GetGameObjectPrefab("UpgradeEffect");

        if (startGO == null)
            return;

        avatarInit = SWDApplication.instance.avatarSystem.GetAvatarActive();

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.6f, -1.66f, 1f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.5f, 1.5f, 1f));

        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;

        if (avatarCamera != null)
        {
            // Depth 10 draws the avatar camera above lower-depth cameras; Recover sets it back to
            // 4.
            avatarCamera.depth = 10f;
        }

        playFinished = false;

        if (disableGOs != null)
        {
            // Each state is saved by index so that Recover can give each object its earlier active
            // state.
            disableGOsInit = new bool[disableGOs.Length];
            for (int i = 0; i < disableGOs.Length; i++)
            {
                if (disableGOs[i] != null)
                {
                    disableGOsInit[i] = disableGOs[i].activeSelf;
                    disableGOs[i].SetActive(false);
                }
            }
        }
        uiGO = Instantiate(startGO) as GameObject;
    }

    public static void OnPlayFinished()
    {
        if (instance != null)
        {
            instance.playFinished = true;
        }
    }

    public static bool OnExit()
    {
        // Returns true when no manager exists or when playback is finished.
        if (instance != null && !instance.playFinished)
        {
            return false;
        }
        return true;
    }

    public static void Exit()
    {
        if (instance != null)
        {
            instance.Recover();
        }
    }

    void Recover()
    {
        SWDApplication.instance.avatarSystem.SetAvatarActive(avatarInit);

        // Position and scale come from ExecuteMove, which reads them after its 0.6 s wait; until
        // then they are zero vectors.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(m_InitPosition);

        SWDApplication.instance.avatarSystem.SetAvatarScale(m_InitScale);

        if (disableGOs != null)
        {
            for (int i = 0; i < disableGOs.Length; i++)
            {
                if (disableGOs[i] != null)
                {
                    disableGOs[i].SetActive(disableGOsInit[i]);
                }
            }
        }
        if (avatarCamera != null)
        {
            avatarCamera.depth = 4f;
        }
    }

    public static void MoveRole()
    {
        if (instance != null)
        {
            instance.StartCoroutine(instance.ExecuteMove());
        }
    }

    IEnumerator ExecuteMove()
    {
        yield return new WaitForSeconds(0.6f);
        m_InitPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        m_InitScale = SWDApplication.instance.avatarSystem.GetAvatarSize();
        Vector3 destPosition = new Vector3(0f, -3.12f, 1f);
        Vector3 destScale = new Vector3(2.4f, 2.4f, 1f);

        float t = 0f;
        while (t < 1f)
        {
            // t grows by twice the frame time, so the move lasts about 0.5 s; at 60 fps t steps by
            // about 0.033, which is roughly 30 frames.
            t += Time.deltaTime * 2f;
            SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(m_InitPosition, destPosition, t));
            SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(m_InitScale,destScale, t));
            yield return 0;
        }

        SWDApplication.instance.soundSetting.PlayEffectSound(levelUpClip, 1f);
    }
}
