/*
 * Shows a finish popup with a sound and hides it through two separate timers: a coroutine after
 * `during` seconds, and Update after a fixed 5-second count.
 */
using UnityEngine;
using System.Collections;

public class Quest_FinishAnimation : MonoBehaviour {

    public float during = 0.0f;

    public bool isShow = false;
    private float countDown = 0.0f;

    void OnEnable()
    {
        // Restarts the count each time the popup is enabled.
        countDown = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Adds a fixed 1/60 per frame rather than real time, so the hide comes after 300 frames: 5
        // s at 60 fps, longer at lower frame rates.
        countDown += 1.0f / 60.0f;

        if (countDown >= 5.0f)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowFinish()
    {
        isShow = true;
        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive object; deactivating it later also stops the coroutine.
        gameObject.SetActive(true);

        AudioClip finishSound = ResourceManager.Instance.GetSound("10_Quest_Finish");

        if (finishSound != null)
        {
            SWDApplication.instance.soundSetting.PlayEffectSound(finishSound, 1f);
        }

        StartCoroutine(CountDownToClose());
    }

    IEnumerator CountDownToClose()
    {
        yield return new WaitForSeconds(during);

        gameObject.SetActive(false);
    }

    public void Reset()
    {
        isShow = false;
    }
}
