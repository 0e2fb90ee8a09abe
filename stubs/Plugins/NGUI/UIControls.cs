// Replaces NGUI (the UI plug-in): buttons, toggles, inputs, event listeners, the UI camera state and the
// small helper components. Written for this project from its callers in src. State is kept and change
// callbacks run; no input arrives and nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.grey;

	protected Color mDefaultColor = Color.white;
	protected bool mInitDone = false;
	protected State mState = State.Normal;
	protected UIWidget mWidget;

	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal && mWidget != null) mWidget.color = value;
		}
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	// Shows the state's colour on the target widget (at once: there is nothing to animate for).
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}

public class UIButton : UIButtonColor
{
	[SerializeField] protected string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	protected UISprite mSprite;

	// Enabled while the component and its collider (if any) are enabled.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mState == State.Normal && mSprite != null) mSprite.spriteName = value;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite == null) return;
		string sp = mNormalSprite;
		if (state == State.Hover && !string.IsNullOrEmpty(hoverSprite)) sp = hoverSprite;
		else if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite)) sp = pressedSprite;
		else if (state == State.Disabled && !string.IsNullOrEmpty(disabledSprite)) sp = disabledSprite;
		if (!string.IsNullOrEmpty(sp)) mSprite.spriteName = sp;
	}
}

public class UIToggle : UIWidgetContainer
{
	public static UIToggle current;
	static List<UIToggle> mList = new List<UIToggle>();

	public int group = 0;
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool startsActive = false;
	bool mIsActive;
	bool mInit = false;

	public bool value
	{
		get { if (!mInit) { mInit = true; mIsActive = startsActive; } return mIsActive; }
		set { Set(value); }
	}

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }

	void OnDisable() { mList.Remove(this); }

	// Sets the state; turning one on turns off the others of its group. onChange runs on each change.
	public void Set(bool state)
	{
		if (value == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in mList.ToArray())
				if (t != this && t != null && t.group == group) t.Set(false);
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public int characterLimit = 0;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue;

	// The text, cut to characterLimit; shown on the label; onChange runs when it changes.
	public string value
	{
		get { return mValue ?? ""; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (mValue == v) return;
			mValue = v;
			if (label != null) label.text = v;
			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	public void Submit()
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = before;
	}
}

// Holds per-object event delegates; the engine's OnClick message calls onClick.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// The UI event camera: only the shared touch state callers read. No input is processed.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static Camera currentCamera = null;
	public static MouseOrTouch currentTouch = null;
	public static Vector2 lastTouchPosition = Vector2.zero;
}

// Drags its target with the touch; no touches arrive, so it stays where it is.
public class UIDragObject : MonoBehaviour
{
	public Transform target;
}

// Keeps the container it would be anchored to.
public class UIAnchor : MonoBehaviour
{
	public GameObject container = null;
}

// Keeps the target whose tweens it would play.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
}
