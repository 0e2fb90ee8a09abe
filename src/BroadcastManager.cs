/*
 * Scrolls a broadcast message across a panel with a TweenPosition marquee. On its first Update it
 * records the label's starting position and registers itself with OfflineMessagetSystem.
 * PlayMarquee sets the text, computes the end position and duration, and restarts the tween. Pause
 * and resume hide and show the panel without changing isPlaying. CheckPlaySuccess clears the text
 * and calls BroadcastPlayMarquee on the message system.
 */
using UnityEngine;

public class BroadcastManager : MonoBehaviour
{
    public GameObject broadcast;

    public UILabel broadcastContent;

    public float marqueeSpeed = 30;

    /// <summary>
    /// Estimated width of one character, used to work out how far left the text must travel.
    /// </summary>
    private float strPixel = 30;

    private Vector3 defaultPos;

    private float endPosX;

    private float marqueeDuring;

    private bool initialDone;

    public bool isPlaying { get; private set; }

    public bool isPause { get; private set; }

    private void Start()
    {
    }

    private void Update()
    {
        if (!initialDone)
        {
            defaultPos = broadcastContent.gameObject.transform.localPosition;

            SWDApplication.instance.OfflineMessagetSystem.InitialBroadcastManager(this);

            initialDone = true;
        }
    }

    public void PlayMarquee(S_SystemMessages systemMessage)
    {
        broadcastContent.text = systemMessage.strContents;

        string strSymbol = NGUIText.StripSymbols(systemMessage.strContents);

        // The text travels left by 30 units per character left after NGUI symbols are stripped.
        // Ten characters starting at x 0 with a speed of 30 give endPosX -300 and a duration of
        // 300/30 = 10 seconds.
        endPosX = -(strPixel * strSymbol.Length);

        marqueeDuring = (defaultPos.x - endPosX) / marqueeSpeed;

        isPlaying = true;

        // While paused, the marquee still starts (isPlaying is set and the tween restarts), but
        // the panel stays hidden until ResumeMarquee.
        if (!isPause)
        {
            broadcast.SetActive(true);
        }

        var broadcastContentscript = broadcastContent.gameObject.GetComponent<TweenPosition>();

        if (broadcastContentscript != null)
        {
            broadcastContentscript.ResetToBeginning();

            broadcastContentscript.from = new Vector3(defaultPos.x, defaultPos.y, defaultPos.z);

            broadcastContentscript.to = new Vector3(endPosX, defaultPos.y, defaultPos.z);

            broadcastContentscript.duration = marqueeDuring;

            broadcastContentscript.PlayForward();
        }
    }

    public void StopMarquee()
    {
        isPlaying = false;

        broadcast.SetActive(false);
    }

    public void PauseMarquee()
    {
        broadcast.SetActive(false);

        isPause = true;
    }

    public void ResumeMarquee()
    {
        // The panel only reappears if a marquee was started and not stopped.
        if (isPlaying)
        {
            broadcast.SetActive(true);
        }

        isPause = false;
    }

    public void CheckPlaySuccess()
    {
        broadcastContent.text = string.Empty;

        SWDApplication.instance.OfflineMessagetSystem.BroadcastPlayMarquee();
    }
}
