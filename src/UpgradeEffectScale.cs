/*
 * Pulses this object's scale up by rate and back over duration seconds after startDelay, then
 * marks upgrade playback as finished. The coroutine runs on SWDApplication.instance, so that
 * object owns it, not this one.
 */
using System.Collections;
using UnityEngine;

public class UpgradeEffectScale : MonoBehaviour
{
    Transform trans;
    [SerializeField]
    float duration;
    [SerializeField]
    float startDelay;
    [SerializeField]
    float rate;

    void Start()
    {

        if (startDelay < 0f)
        {
            startDelay = 0f;
        }

        trans = transform;
        // A zero or negative duration skips the pulse, and playback is then never marked finished
        // from here.
        if (duration <= 0f)
            return;
        SWDApplication.instance.StartCoroutine(ExecuteScale());
    }

    IEnumerator ExecuteScale()
    {
        yield return new WaitForSeconds(startDelay);
        Vector3 currSacX = trans.localScale;
        Vector3 maxScaX = trans.localScale * (1f + rate);
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime * (1f / duration);
            // Example: with rate 0.2 and a start scale of 1, the scale peaks at 1.2 when t is 0.5,
            // and it returns to 1 when t reaches 1.
            if (t < 0.5f)
            {
                trans.localScale = Vector3.Lerp(currSacX, maxScaX, t * 2f);
            }

            else
            {
                trans.localScale = Vector3.Lerp(maxScaX, currSacX, t);
            }
            yield return 0;
        }

        UpgradeEffectManager.OnPlayFinished();

    }
}
