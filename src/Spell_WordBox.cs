/*
 * A single slot in a spelling puzzle. SetAnswerWord sets the expected word and whether it is
 * hidden as a question. CheckAnswer compares a submitted word and hands the previously placed word
 * back through returnWord. ChangeBG picks the sprite and label color from the state, and selection
 * overrides both. SelectSwitch sets a target scale that SystemUpdate eases toward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Spell_WordBox : MonoBehaviour
{
	public enum EState
	{
		Null = 0,
		Normal = 1,
		Quest = 2,
		Error = 3,
		Correct = 4,
	}

	/// <summary>
	/// Counts answers tried on a Quest or Error slot; Reset zeroes it.
	/// </summary>
	public int checkTimes { get; private set; }
    private string m_AnswerWord;
	public string answerWord { get { return m_AnswerWord; } }

    /// <summary>
    /// The word currently placed here; the next check moves it into returnWord so the caller can
    /// take it back.
    /// </summary>
    private SpellUIManager.AnswerWord m_TempWord;
	public SpellUIManager.AnswerWord returnWord;

	[SerializeField]  private  UILabel      m_UILabWordUI;
	public EState state;

	[SerializeField]  private UISprite      m_UISprBG;
	[SerializeField]  private bool          m_IsSelected;

	[SerializeField]  private Transform     m_TransScale;
	[SerializeField]  private Transform     m_TransHide;
	[SerializeField]  private string        m_SprName_Normal = "Sprite_FormPart_Yellow1";
	[SerializeField]  private string        m_SprName_Quest = "Sprite_FormPart_Red1" ;
	[SerializeField]  private string        m_SprName_Error = "Sprite_FormPart_Green1" ;
	[SerializeField]  private string        m_SprName_Correct = "Sprite_FormPart_Red1";
	[SerializeField]  private string        m_SprName_Select = "Sprite_FormPart_Green1";

	[SerializeField]  private  Color        m_LabelColor_Normal = Color.white;
	[SerializeField]  private  Color        m_LabelColor_Error = Color.red;
	[SerializeField]  private  Color        m_LabelColor_Correct = Color.cyan;
	[SerializeField]  private  Color        m_LabelColor_Select = Color.blue;

	private float m_CurrScale = 1;
	private float m_TargetScale = 1;

	/// <summary>
	/// Editor helper that inserts Scale and Hide transforms above the background sprite, so
	/// ScaleHideSwitch and HideSwitch can shrink it.
	/// </summary>
	[ContextMenu("Execute")]
	private void Test()
	{
		// create the scale transform.
		var go_scale = new GameObject("Scale");
		go_scale.transform.parent = transform;
		go_scale.transform.localPosition = Vector3.zero;
		go_scale.transform.localScale = Vector3.one;
		m_TransScale = go_scale.transform;

		// create the hide transform.
		var go_hide = new GameObject("Hide");
		go_hide.transform.parent = go_scale.transform;
		go_hide.transform.localPosition = Vector3.zero;
		go_hide.transform.localScale = Vector3.one;
		m_TransHide = go_hide.transform;

		// set parent to hide transform.
		m_UISprBG.transform.parent = go_hide.transform;
	}
    public void Reset()
    {
        // Clearing the word sets the Null state and hides the slot, while deselecting resets the
        // target scale to 1.
        SetAnswerWord(false, string.Empty);
        checkTimes = 0;
        SelectSwitch(false);
        m_AnswerWord = string.Empty;
        m_TempWord = null;
        returnWord = null;
    }
	public void SetAnswerWord(bool isQuest, string word)
	{
		m_AnswerWord = word;
		if (IsNullOrEmpty(m_AnswerWord))
		{
			state = EState.Null;
		}
		else if (isQuest)
		{
			state = EState.Quest;
		}
		else
		{
			state = EState.Normal;
		}
		// A Quest slot shows a blank label until CheckAnswer fills it, and a Normal slot shows its
		// word.
		HideSwitch(state == EState.Null);
		if (state == EState.Quest)
		{
			SetWordUI(string.Empty);
		}
		if (state == EState.Normal)
		{
			SetWordUI(m_AnswerWord);
		}
		ChangeBG(state);
	}

	private bool IsNullOrEmpty(string word)
	{
		if (string.IsNullOrEmpty(word))
		{
			return true;
		}
		// A word that starts with the full-width space also counts as empty.
		if (Convert.ToInt32(word[0]) == (int)'　')
		{
			return true;
		}
		return false;
	}

	public void ScaleHideSwitch(bool sw, float duration)
	{
		// The iTween defaults are shared, so isLocal is saved and restored; the linear ease stays
		// set.
		bool isL = iTween.Defaults.isLocal;
		iTween.Defaults.isLocal = true;
		iTween.Defaults.easeType = iTween.EaseType.linear;

		iTween.ScaleTo(m_TransScale.gameObject, sw ? Vector3.one : Vector3.zero, duration);
		iTween.Defaults.isLocal = isL;
	}
	public void HideSwitch(bool sw)
	{
        if (m_TransHide != null)
            m_TransHide.localScale = sw ? Vector3.zero : Vector3.one;
	}

	private  void   SetWordUI( string word )
	{
		if (m_UILabWordUI!=null)
			m_UILabWordUI.text = word;
	}

	public  bool    CheckAnswer(SpellUIManager.AnswerWord sourceWord)
	{
		if (sourceWord == null)
			return false;
		// Only Quest and Error slots take answers; others report success unchanged.
		if (state != EState.Quest && state != EState.Error) 
			return true;

		checkTimes++;
		
		// The previous word is released before the new one is stored: after checking A then B,
		// returnWord is A.
		returnWord = m_TempWord;
		m_TempWord = sourceWord;

		// With answer "cat", "cat" gives Correct; anything else gives Error, which can still be
		// answered.
		bool result = (sourceWord.word == m_AnswerWord);
		state = result ? EState.Correct : EState.Error;
		SetWordUI(sourceWord.word);
		ChangeBG(state);
		return result;
	}


	private void ChangeBG(EState state)
	{
		if (m_UISprBG == null)
			return ;
		if (m_UILabWordUI == null)
			return ;
		// Selection overrides every state's look; Quest keeps the label color, and Null changes
		// nothing.
		if (m_IsSelected)
		{
            m_UISprBG.spriteName = m_SprName_Select;
			m_UILabWordUI.color = m_LabelColor_Select;
			return;
		}
		switch (state)
		{
		case EState.Normal:
            m_UISprBG.spriteName = m_SprName_Normal;
			m_UILabWordUI.color = m_LabelColor_Normal;
			break;
		case EState.Quest:
            m_UISprBG.spriteName = m_SprName_Quest;
			break;
		case EState.Error:
            m_UISprBG.spriteName = m_SprName_Error;
			m_UILabWordUI.color = m_LabelColor_Error;
			break;
		case EState.Correct:
            m_UISprBG.spriteName = m_SprName_Correct;
			m_UILabWordUI.color = m_LabelColor_Correct;
			break;
		}
	}


	public void SelectSwitch(bool sw)
	{
		m_IsSelected = sw;
		ChangeBG(state);
		m_TargetScale = sw ? 1.2f : 1.0f;
	}

	public void SystemUpdate()
	{
		if (Mathf.Approximately(m_CurrScale, m_TargetScale))
			return;

		if (m_CurrScale < m_TargetScale)
		{
			// At 4 units per second with clamping, going from 1.0 to 1.2 takes 0.05 s.
			m_CurrScale += Time.deltaTime * 4;
			if (m_CurrScale > m_TargetScale)
			{
				m_CurrScale = m_TargetScale;
			}
		}
		else
		{
			m_CurrScale -= Time.deltaTime * 4;
			if (m_CurrScale < m_TargetScale)
			{
				m_CurrScale = m_TargetScale;
			}
		}
		m_UISprBG.transform.localScale = Vector3.one * m_CurrScale;
	}
	
	
	
}
