/*
 * Assigns sprite names to the word sprites by index; the name array must be at least as long.
 */
using UnityEngine;

public class GotTitleEffectWordList : MonoBehaviour {

	[SerializeField]private UISprite[] m_UISprWords;
	
	public void SetWords(string[] sprNames)
	{
		if (m_UISprWords == null)
			return;
		if (sprNames == null)
			return;
		for (int i=0;i<m_UISprWords.Length;i++)
			m_UISprWords[i].spriteName = sprNames[i];
	}
}
