/*
 * Holds one character for the game manager: it shows the word on a label, rides a route by being
 * parented under its target, and forwards press and release to the manager's callback. It also has
 * switches for dragging, the hint animation, an animated scale node and an instant hide node.
 */
using UnityEngine;

public class Spell_WordBall : MonoBehaviour
{
	// 小球的唯一id
	public int index
	{
		get;
		private set;
	}
	// 小球的词和答案情况
	private SpellUIManager.AnswerWord m_Word;
	public SpellUIManager.AnswerWord word
	{
		get{
			return m_Word;
		}
	}

	// 词汇UI
	[SerializeField]
	private UILabel m_UILabWordUI;

	// 移动到的轨道
	private CameraPathBezierAnimator m_Route;

	// 点击事件的回调
	private Callback<Spell_WordBall, bool> m_OnPress;

	public void SetIndex(int index)
	{
		this.index = index;
	}

	// 设置点击后的回调
	public void SetCallback(Callback<Spell_WordBall, bool> onPress)
	{
		m_OnPress = onPress;
	}

	// 设置词汇UI
	private void SetWordUI(string word)
	{
		if (m_UILabWordUI != null)
		{
			m_UILabWordUI.text = word;
		}
	}

	// 设置小球上的文字
	public void SetWord(SpellUIManager.AnswerWord word)
	{
		// A null word blanks the label, and GetIdleBall then treats the ball as idle.
		m_Word =  word;

		if (m_Word != null)
			SetWordUI(m_Word.word);
		else
			SetWordUI(string.Empty);
	}

	// 设置小球的移动轨道节点
	public void SetRoute(CameraPathBezierAnimator route)
	{
		m_Route = route;

		if (m_Route == null)
			return;

		// The ball becomes a child of the route target and slides to its local origin over 0.25
		// seconds.
		transform.parent = m_Route.animationTarget.transform;

        // iTween's default isLocal is saved and restored so that only this tween runs in local
        // space.
        bool _isLocal = iTween.Defaults.isLocal;
		iTween.Defaults.isLocal = true;
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveTo(gameObject, Vector3.zero, 0.25f);
        iTween.Defaults.isLocal = _isLocal;
	}

	// 拖拽
	[SerializeField]
	private UIDragObject m_UIDrag;

    // 小手动画
    [SerializeField]
    private Animation m_AnimTip;

    // 缩放
    [SerializeField]
    private Transform m_TransScale;
    // 显示
    [SerializeField]
    private Transform m_TransHide;

    public void ScaleHideSwitch(bool sw, float duration)
    {
        bool _isLocal = iTween.Defaults.isLocal;
        iTween.Defaults.isLocal = true;
        iTween.Defaults.easeType = iTween.EaseType.linear;
        iTween.ScaleTo(m_TransScale.gameObject, sw ? Vector3.one : Vector3.zero, duration);
        iTween.Defaults.isLocal = _isLocal;
    }

    /// <summary>
    /// 显示开关
    /// </summary>
    /// <param name="sw"></param>
    public void HideSwitch(bool sw)
    {
        if (m_TransHide != null)
        {
            // True hides the ball at once by scaling the hide node to zero.
            m_TransHide.localScale = sw ? Vector3.zero : Vector3.one;
        }
    }

    /// <summary>
    /// 按下的回调
    /// </summary>
    /// <param name="isDown"></param>
	private void OnPress(bool isDown)
	{
		// Passes itself and the press state to the manager.
		if(m_OnPress!=null)
			m_OnPress(this, isDown);
	}

	// 复位
	public void ResetPosition()
	{
		if(m_Route!=null)
			transform.parent = m_Route.animationTarget.transform;

        bool _isLocal = iTween.Defaults.isLocal;
        iTween.Defaults.isLocal = true;
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveTo(gameObject, Vector3.zero, 0.25f);
        iTween.Defaults.isLocal = _isLocal;
	}

	public void SystemUpdate()
	{

    }

	// 强制刷新状态，才能在拖动结束后恢复功能
	public void ResetShow()
	{
		// Toggling the object off and on refreshes its components after a drag.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	public void DragSwitch(bool sw)
	{
		if (m_UIDrag != null)
			m_UIDrag.enabled = sw;
	}

    public void TipSwitch(bool sw)
    {
        if (m_AnimTip == null)
            return;
        if (m_Word == null)
            return;

        // The hint plays only when asked for and the ball carries a correct word.
        m_AnimTip.enabled = sw && m_Word.isCorrect;
    }

	/// <summary>
	/// Editor helper: builds a Scale node with a Hide node inside it and moves the hint animation
	/// under Hide.
	/// </summary>
	[ContextMenu("Execute")]
	private void Test()
	{
		// 创建缩放节点
		GameObject _obj = new GameObject("Scale");
		_obj.transform.parent = transform;
		_obj.transform.localPosition = Vector3.zero;
		_obj.transform.localScale = Vector3.one;
		m_TransScale = _obj.transform;
		// 创建隐藏节点
		GameObject _obj2 = new GameObject("Hide");
		_obj2.transform.parent = _obj.transform;
		_obj2.transform.localPosition = Vector3.zero;
		_obj2.transform.localScale = Vector3.one;
		m_TransHide = _obj2.transform;

		m_AnimTip.transform.parent = _obj2.transform;
	}
}
