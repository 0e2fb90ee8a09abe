// Replaces NGUI (the UI plug-in): EventDelegate, NGUITools, NGUIMath, NGUIText and BetterList.
// Written for this project from its callers in src.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// Copied with its object: a callback on a MonoBehaviour is kept as target and method, so that a
// copy made by Instantiate calls the method on the copied target, as a serialized delegate would.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	System.Reflection.MethodInfo mMethod;
	Callback mCallback;

	public bool oneShot = false;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethod = mTarget != null ? call.Method : null;
	}

	Callback callback
	{
		get
		{
			if (mMethod == null) return mCallback;
			if (mTarget == null) return null;	// its object was destroyed
			if (mCallback == null || !ReferenceEquals(mCallback.Target, mTarget))
				mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mMethod);
			return mCallback;
		}
	}

	public bool isValid { get { return callback != null; } }

	public bool Execute()
	{
		Callback call = callback;
		if (call == null) return false;
		call();
		return true;
	}

	// Two delegates are equal when they call the same method on the same target.
	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback) return ((Callback)obj).Equals(callback);
		EventDelegate del = obj as EventDelegate;
		return del != null && System.Object.Equals(callback, del.callback);
	}

	public override int GetHashCode() { return 0; }

	// Calls each delegate in turn; one-shot ones are removed after their call.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(callback)) return list[i];
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	// Instantiates the prefab under the parent with a reset local transform and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// Destroys at the end of the frame, but takes a GameObject out of its parent at once.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public static class NGUIMath
{
	// Moves the rect by whole pixels.
	public static void MoveRect(UIRect rect, float x, float y)
	{
		Transform t = rect.cachedTransform;
		t.localPosition = t.localPosition + new Vector3(Mathf.FloorToInt(x + 0.5f), Mathf.FloorToInt(y + 0.5f), 0f);
	}

	// Left, bottom, right, top of the widget's rectangle in the given transform's space.
	public static Vector4 RectInSpace(Transform space, UIWidget w)
	{
		Vector4 d = w.drawingDimensions;
		Transform wt = w.cachedTransform;
		Vector3 a = space.InverseTransformPoint(wt.TransformPoint(new Vector3(d.x, d.y, 0f)));
		Vector3 b = space.InverseTransformPoint(wt.TransformPoint(new Vector3(d.z, d.w, 0f)));
		return new Vector4(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
	}
}

public static class NGUIText
{
	// Removes the markup NGUI labels understand: colours [rrggbb] [rrggbbaa] [aa] [-], styles [b] [i] [u]
	// [s] [c] [sub] [sup] with their closing forms, and [url=...] [/url].
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int len = SymbolLength(text, i);
			if (len > 0) { i += len; continue; }
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}

	static int SymbolLength(string text, int index)
	{
		if (text[index] != '[') return 0;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		string s = text.Substring(index + 1, close - index - 1);
		switch (s)
		{
			case "-": case "b": case "i": case "u": case "s": case "c": case "sub": case "sup":
			case "/b": case "/i": case "/u": case "/s": case "/c": case "/sub": case "/sup": case "/url":
				return s.Length + 2;
		}
		if ((s.Length == 2 || s.Length == 6 || s.Length == 8) && IsHex(s)) return s.Length + 2;
		if (s.StartsWith("url=", System.StringComparison.Ordinal)) return s.Length + 2;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
			if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
		return true;
	}
}

// A list with its buffer and count in plain view.
public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] newList = new T[buffer == null ? 32 : buffer.Length << 1];
			if (buffer != null) System.Array.Copy(buffer, newList, size);
			buffer = newList;
		}
		buffer[size++] = item;
	}

	public bool Contains(T item)
	{
		for (int i = 0; i < size; ++i)
			if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return true;
		return false;
	}

	public void Clear() { size = 0; }

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
