/*
 * Base for dye pages, providing a locked fade-in and fade-out cycle. FadeIn and FadeOut set
 * m_IsLock and start the fade, ignoring calls while the lock is set. The matching finish handler
 * runs the stored callback once, clears it and releases the lock. The fade-out handler also
 * deactivates the object.
 */
using UnityEngine;
using static DyeSystem;

public abstract class IDye_Page : MonoBehaviour {
	#region PrivateVariable
	protected System.Action m_FadeOutCallbakc;
	protected System.Action m_FadeInCallbakc;

	protected DyeGroup      e_GroupType;
	/// <summary>
	/// True from the start of a fade until its finish handler runs; subclasses check it to reject
	/// setup during a fade.
	/// </summary>
	protected bool          m_IsLock = false;
	#endregion

	/// <summary>
	/// 結果介面淡入
	/// </summary>
	/// <param name="iFadeObject"></param>
	/// <param name="iCallback"></param>
	protected virtual void FadeIn(GameObject iFadeObject, System.Action iCallback = null) {
		if (m_IsLock) {
			return;
		}

		// A null argument keeps a callback stored earlier, for example by InitialMakeUI.
		if(iCallback != null) {
			m_FadeInCallbakc = iCallback;
		}
		
		this.gameObject.SetActive(true);
		m_IsLock = true;
		
		UIFade.FadeInFadeOut(iFadeObject, null, FadeInFinish, null);
	}

	/// <summary>
	/// 結果介面淡出
	/// </summary>
	/// <param name="iFadeObject"></param>
	/// <param name="iCallback"></param>
	protected virtual void FadeOut(GameObject iFadeObject, System.Action iCallback = null) {
		if (m_IsLock) {
			return;
		}

		m_IsLock = true;

		if(iCallback != null) {
			m_FadeOutCallbakc = iCallback;
		}

		UIFade.FadeInFadeOut(null, iFadeObject, FadeOutFinish, null);
	}

	protected virtual void FadeOutFinish(object iObj) {
		if(m_FadeOutCallbakc != null) {
			// The callback runs before the lock is released, so a callback that starts another
			// fade on this page is ignored.
			m_FadeOutCallbakc();
			m_FadeOutCallbakc = null;
		}

		this.gameObject.SetActive(false);
		m_IsLock = false;
	}

	protected virtual void FadeInFinish(object iObj) {
		if(m_FadeInCallbakc != null) {
			m_FadeInCallbakc();
			m_FadeInCallbakc = null;
		}
		
		m_IsLock = false;
	}

	/// <summary>
	/// Empty by default; overrides decide how the page closes.
	/// </summary>
	public virtual void CloseUI(System.Action iCallback) {
	}
}
