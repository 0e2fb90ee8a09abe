/*
 * Leaves a fading trail behind SourceSprite. For Duration seconds after Start, each time the
 * sprite has moved Interval units from the last copy, a copy is placed along its path. Each copy
 * is stripped down to its UISprite and given its own atlas copy and a material built from effect.
 * A coroutine then fades the copy's emission from the Begin values to the End values over LiveTime
 * and destroys it. Clones is shared by the running coroutines: each new copy lowers the depth of
 * every live copy, so older copies sit further behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小孩跑步特效
/// 複製sprite 並且衰減 達到動態效果
/// </summary>
public class CloneSprite : MonoBehaviour
{
	private List<UISprite> Clones = new List<UISprite>();
    public UISprite SourceSprite;
	public float LiveTime;
	public float Interval;
	public float Duration;

    public Color BeginColor; // Sprite的顏色
    public Color EndColor;  // Sprite的顏色

    public Shader effect;
    public float BeginBright;
    public float EndBright;

	/// <summary>
	/// Counts down from Duration. Once it reaches zero no new copies are made, though existing
	/// copies still finish fading.
	/// </summary>
	private float CurrentDuration;
    private Vector3 StartPosition;
    /// <summary>
    /// Position of the newest copy, or StartPosition before the first one. Distance is measured
    /// from here, not from the sprite's position in the previous frame.
    /// </summary>
    private Vector3 LastPosition;
    private int num = 0;

	// Use this for initialization
	void Start () 
    {
        StartPosition = SourceSprite.transform.position;
        CurrentDuration = Duration;
        LastPosition = StartPosition;
        num = 0;

	}
	
	// Update is called once per frame
	void Update () 
    {

        if (CurrentDuration > 0.0f)
        {
            CurrentDuration -= Time.deltaTime;

            Vector3 dir = SourceSprite.transform.position - LastPosition;
            // At most one copy is made per frame, placed exactly Interval along the path from
            // LastPosition. Example: last copy at (0,0,0), sprite at (3,0,0) and Interval 2 put
            // the copy at (2,0,0); next frame the 1-unit gap is below Interval. With Interval 0,
            // every frame makes a copy at LastPosition.
            if (dir.magnitude >= Interval)
            {
                // Create GameObject instance(複製Sprite)
                GameObject newvip = NGUITools.AddChild(this.gameObject, SourceSprite.gameObject);
                newvip.name = SourceSprite.name + "clone";
                UISprite newsprite = newvip.GetComponent<UISprite>();
                newsprite.depth = SourceSprite.depth;
                newsprite.color = Color.white;

                // Keeps only components whose exact type is UISprite or Transform.
                RemoveComponent(newvip, typeof(UISprite));

                // 設定新Sprite的Material
                Material renderMat = new Material(UnityEngine.Object.Instantiate(effect) as Shader);
                renderMat.mainTexture = SourceSprite.material.mainTexture;
                // Copying the atlas lets this copy take its own material without changing the
                // atlas of the source sprite.
                newsprite.atlas = UnityEngine.Object.Instantiate(newsprite.atlas) as UIAtlas;
                newsprite.atlas.spriteMaterial = renderMat;


                // 設定新Sprite的位置與大小
                newvip.transform.position = LastPosition + dir.normalized * Interval;
                newvip.transform.localScale = SourceSprite.transform.localScale;
                newvip.transform.rotation = SourceSprite.transform.rotation;

                // Parenting the atlas copy under the clone means that destroying the clone at the
                // end of EffectReduce also removes the atlas copy.
                newsprite.atlas.transform.parent = newvip.transform;

                newsprite.SetDirty();

                // Update 上次位置
                LastPosition = newvip.transform.position;
                num++;

                StartCoroutine(EffectReduce(newsprite, renderMat, num));
            }
        }

	}

    private void RemoveComponent(GameObject instance, Type type)
    {
        Component[] components = instance.GetComponents<Component>();
        foreach (Component c in components)
        {
            if (type == c.GetType())
                continue;

            if (typeof(Transform) == c.GetType())
                continue;

            Destroy(c);
        }
    }

    IEnumerator EffectReduce(UISprite newSprite, Material effectMaterial, int Num)
    {
		float runningTime = 0f;
		Clones.Add (newSprite);
		foreach (UISprite sprite in Clones) 
        {
			sprite.depth--;
		}

        // t = runningTime / LiveTime runs from 0 toward 1. For example, BeginBright 1, EndBright 0
        // and LiveTime 0.5 give bright 0.5 at runningTime 0.25. With LiveTime 0 or less the loop
        // is skipped and the copy is destroyed at once.
        while (runningTime < LiveTime)
        {
            Color finalColor = BeginColor + (EndColor - BeginColor) * runningTime / LiveTime;
            float finalBright = BeginBright + (EndBright - BeginBright) * runningTime / LiveTime;

            // Frames where drawCall is null only advance the time; otherwise the base and dynamic
            // materials get the same values.
            if (null != newSprite.drawCall)
            {
                newSprite.drawCall.baseMaterial.SetFloat("_Emission", finalBright);
                newSprite.drawCall.baseMaterial.SetColor("_EmissionColor", finalColor);

                newSprite.drawCall.dynamicMaterial.SetFloat("_Emission", finalBright);
                newSprite.drawCall.dynamicMaterial.SetColor("_EmissionColor", finalColor);
            }

            runningTime = runningTime + Time.deltaTime;
            yield return null;
        }

		Clones.Remove (newSprite);
        UnityEngine.Object.Destroy(newSprite.gameObject);
	}
}
