// Replaces NGUI (the UI plug-in): panels, scroll views, progress bars, sliders, scroll bars, grids and
// centring on a child. Written for this project from its callers in src. Positions, clip regions and
// values are kept and moved on the Transforms; nothing is drawn and no input arrives.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public delegate void OnClippingMoved(UIPanel panel);

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public bool cullWhileDragging = true;
	public OnClippingMoved onClipMove;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	// The visible area in the panel's own space: centre x, y and size z, w.
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			if (mClipping == Clipping.None) return new Vector4(0f, 0f, size.x, size.y);
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}

	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return new Vector2(Screen.width, Screen.height);
	}

	// Whether any part of the widget lies within the panel's clip region.
	public bool IsVisible(UIWidget w)
	{
		if (w == null || mAlpha < 0.001f || !w.isVisible) return false;
		if (mClipping == Clipping.None || mClipping == Clipping.ConstrainButDontClip) return true;
		Vector4 r = NGUIMath.RectInSpace(cachedTransform, w);
		Vector4 clip = finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		return r.z > clip.x - hx && r.x < clip.x + hx && r.w > clip.y - hy && r.y < clip.y + hy;
	}

	// Would rebuild the draw calls at once; there are none to rebuild.
	public void Refresh() { }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;

	UIPanel mPanel;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	// Left, bottom, right, top of the active widgets under the scroll view, in its own space.
	public bool GetContentRect(out Vector4 rect)
	{
		rect = new Vector4(0f, 0f, 0f, 0f);
		bool any = false;
		foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>(false))
		{
			if (!w.enabled) continue;
			Vector4 r = NGUIMath.RectInSpace(transform, w);
			if (!any) { rect = r; any = true; continue; }
			rect = new Vector4(Mathf.Min(rect.x, r.x), Mathf.Min(rect.y, r.y), Mathf.Max(rect.z, r.z), Mathf.Max(rect.w, r.w));
		}
		return any;
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	// 0 puts the content's left/top edge on the view's left/top edge, 1 its right/bottom edge on the view's.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		Vector4 b;
		if (!GetContentRect(out b)) return;
		Vector4 clip = panel.finalClipRegion;
		float left = clip.x - clip.z * 0.5f, top = clip.y + clip.w * 0.5f;
		float ox = 0f, oy = 0f;
		if (canMoveHorizontally) ox = Mathf.Lerp(b.x, b.z - clip.z, x) - left;
		if (canMoveVertically) oy = Mathf.Lerp(b.w, b.y + clip.w, y) - top;
		MoveRelative(new Vector3(-ox, -oy, 0f));
		if (updateScrollbars) UpdateScrollbars();
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
		}
		UpdateScrollbars();
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Shows on the scroll bars how far the view has been moved through the content.
	public void UpdateScrollbars()
	{
		if ((horizontalScrollBar == null && verticalScrollBar == null) || panel == null) return;
		Vector4 b;
		if (!GetContentRect(out b)) return;
		Vector4 clip = panel.finalClipRegion;
		if (horizontalScrollBar != null)
		{
			float range = (b.z - b.x) - clip.z;
			horizontalScrollBar.value = range > 0f ? (clip.x - clip.z * 0.5f - b.x) / range : 0f;
		}
		if (verticalScrollBar != null)
		{
			float range = (b.w - b.y) - clip.w;
			verticalScrollBar.value = range > 0f ? (b.w - (clip.y + clip.w * 0.5f)) / range : 0f;
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected float mValue = 1f;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; } }
	public UIWidget backgroundWidget { get { return mBG; } set { mBG = value; } }

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current != null) return;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	protected virtual void Start() { Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	// Lays the children out in cells, row by row (Horizontal) or column by column (Vertical).
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0, y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, z) :
				new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	// Moves the scroll view above so that the target sits in the middle of its panel's view.
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null || sv.panel == null) return;
		UIPanel p = sv.panel;
		Vector4 clip = p.finalClipRegion;
		Vector3 local = p.cachedTransform.InverseTransformPoint(target.position);
		Vector3 offset = new Vector3(local.x - clip.x, local.y - clip.y, 0f);
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;
		mCenteredObject = target.gameObject;
		sv.MoveRelative(new Vector3(-offset.x, -offset.y, 0f));
	}
}
