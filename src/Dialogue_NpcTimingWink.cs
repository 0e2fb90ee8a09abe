/*
 * Makes an eye overlay sprite blink at random intervals over the face UISprite on the same object,
 * or hold a fixed expression. ChangeExpression finds both sprites when they are missing, so it
 * must run before Update, which reads them every frame. Blinking alternates a wait of random
 * length with the overlay hidden and a closed-eye phase that shows the parent's "_C" sprite for
 * winkDuring. Any expression other than -1 or 0 stops blinking until -1 is passed.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class Dialogue_NpcTimingWink : MonoBehaviour 
{
    // -1:Open Eye 
    //  0:Default
    public GameObject target;
    public float frequencyMin = 3f;
    public float frequencyMax = 8f;
    public float winkDuring = 0.2f;

    private float frequencyRand = 0;
    private float frequencyCount;
    private float duringCount;

    private UISprite parentSprite;
    private UISprite eyeSprite;

    private bool activeWink;
    private bool activeExpression;

	private void Start () {
	}

    private void OnEnable()
    {
    }

	private void Update () 
	{
        // Only the red channel is compared, but the whole parent colour is copied, so the overlay
        // keeps the face's tint.
        if (eyeSprite.color.r != parentSprite.color.r)
        {
            eyeSprite.color = parentSprite.color;
        }
        
        if (!activeExpression) {
            //Winking Ctrl
            if (eyeSprite.spriteName.Equals(parentSprite.spriteName + "_C") == false) {
                eyeSprite.atlas = parentSprite.atlas;
                StartWink();
            }
            if (activeWink) {
                // Time grows by a fixed 1/60 per Update, so at 60 frames per second winkDuring 0.2
                // keeps the eye closed about 12 frames.
                duringCount += 1f / 60f;
                if (duringCount >= winkDuring) {
                    target.SetActive(false);
                    duringCount = 0;
                    StartWink();
                }
            }

            if (activeWink == false) {
                frequencyCount += 1f / 60f;
                if (frequencyCount >= frequencyRand) {
                    target.SetActive(true);
                    frequencyCount = 0;
                    activeWink = true;
                }
            }
       }
	}

    /// <summary>
    /// Returns false without touching the sprites when target is unassigned; otherwise the sprites
    /// are looked up only once.
    /// </summary>
    private bool InitialSprite()
    {
        if (target == null)
            return false;

        if (eyeSprite == null) {
            parentSprite = GetComponent<UISprite>();
            eyeSprite = target.GetComponent<UISprite>();
            eyeSprite.atlas = parentSprite.atlas;
        }
        return true;
        
    }

    private void StartWink()
    {
        // With the defaults, each wait lasts from 3 to 8 counted seconds before the overlay is
        // shown.
        frequencyRand = UnityEngine.Random.Range(frequencyMin, frequencyMax);

        eyeSprite.spriteName = parentSprite.spriteName + "_C";

        activeWink = false;
    }

    public void ChangeExpression(int expressionType)
    {
        if (eyeSprite == null)
            InitialSprite();

        if (eyeSprite.atlas != parentSprite.atlas) {
            eyeSprite.atlas = parentSprite.atlas;
        }

        // -1 reopens the eyes and restarts blinking, 0 only resyncs the atlas, and any other n
        // shows the parent name plus "_n".
        if (expressionType == -1) {
            activeExpression = false;
            target.SetActive(false);
            StartWink();
        }
        else if (expressionType == 0)
        {
			if (eyeSprite.atlas != parentSprite.atlas) {
				eyeSprite.atlas = parentSprite.atlas;
				Debug.LogError("expressionType == 0");
			}
        }
        else {
            activeExpression = true;
            eyeSprite.atlas = parentSprite.atlas;
            eyeSprite.spriteName = parentSprite.spriteName + "_" + expressionType;
            target.SetActive(true);
            
        }
        
    }
}
