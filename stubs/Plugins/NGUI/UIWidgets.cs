// Replaces NGUI (the UI plug-in): rects, widgets, sprites, atlases, labels, textures and draw calls.
// Written for this project from its callers in src. Widgets hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	GameObject mGo;
	Transform mTrans;

	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	// No anchors are kept by this replacement: a rect is positioned by its transform alone.
	public bool isAnchored { get { return false; } }

	public UIRect parent { get { Transform t = cachedTransform.parent; return t != null ? NGUITools.FindInParents<UIRect>(t.gameObject) : null; } }

	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public bool autoResizeBoxCollider = false;
	[System.NonSerialized] public UIPanel panel;
	[System.NonSerialized] public UIDrawCall drawCall;

	protected bool mChanged = true;

	public Color color { get { return mColor; } set { mColor = value; mChanged = true; } }

	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; mChanged = true; } }

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Offset of the pivot within the rectangle: (0,0) bottom-left to (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	// Left, bottom, right, top of the widget in its own local space.
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	/// <summary>
	/// Uses the widget's own colour alpha only; NGUI tests the final alpha, multiplied through
	/// parent rects and panels, so a widget under a fully faded panel still counts as visible here
	/// but not in NGUI.
	/// </summary>
	public bool isVisible { get { return enabled && cachedGameObject.activeInHierarchy && mColor.a > 0.001f; } }

	/// <summary>
	/// A material set here is dropped silently; NGUI's UIWidget throws a NotImplementedException
	/// from this setter.
	/// </summary>
	public virtual Material material { get { return null; } set { } }

	public void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, 2);
		h = Mathf.Max(h, 2);
		if (mWidth == w && mHeight == h) return;
		mWidth = w;
		mHeight = h;
		mChanged = true;
		if (autoResizeBoxCollider) ResizeCollider();
	}

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector4 d = drawingDimensions;
		box.center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, box.center.z);
		box.size = new Vector3(d.z - d.x, d.w - d.y, box.size.z);
	}

	public void SetDirty() { mChanged = true; }

	public virtual void Invalidate(bool includeChildren)
	{
		mChanged = true;
		if (!includeChildren) return;
		foreach (UIWidget w in cachedGameObject.GetComponentsInChildren<UIWidget>(true))
			if (w != this) w.mChanged = true;
	}

	protected virtual void OnEnable()
	{
		if (panel == null) panel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		if (panel == null) panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (autoResizeBoxCollider) ResizeCollider();
	}

	/// <summary>
	/// Rounds x and y only; NGUI also rounds z and resets the local scale to plus or minus 1.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), pos.z);
	}
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; mChanged = true; } }
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial { get { return material; } set { material = value; } }

	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value; } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && !string.IsNullOrEmpty(mSprites[i].name)) list.Add(mSprites[i].name);
		return list;
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; mChanged = true; } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	/// <summary>
	/// The atlas sprite's stored width and height are applied as they stand; NGUI also adds the
	/// sprite's padding and scales by the atlas pixel size.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		SetDimensions(sp.width, sp.height);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;

	public Texture mainTexture { get { return mTexture; } set { if (mTexture != value) { mTexture = value; mChanged = true; } } }

	public override Material material { get { return mMat; } set { mMat = value; mChanged = true; } }

	public Shader shader { get { return mShader; } set { mShader = value; mChanged = true; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture != null) SetDimensions(mTexture.width, mTexture.height);
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text
	{
		get { return mText; }
		set { string v = value ?? ""; if (mText != v) { mText = v; mChanged = true; } }
	}

	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); mChanged = true; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; mChanged = true; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; mChanged = true; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; mChanged = true; } }
}

// The batch a panel would draw its widgets with; kept for its materials only.
public class UIDrawCall : MonoBehaviour
{
	public Material baseMaterial { get; set; }
	public Material dynamicMaterial { get; set; }
}
