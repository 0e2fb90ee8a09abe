/*
 * Builds a paged panel for the pause screen. On Awake it reads teletext template 900 from
 * GameDataDB, sets the title, and clones one Content page for each slot that has a sentence or a
 * picture. OnClickArrow moves m_CurrIndex. ChangeContent then clamps that index, fades the
 * matching page in and the others out, hides the arrow at either end, and starts Test, which waits
 * one frame and then toggles the title and the current page off and on. m_AllContents and
 * m_CurrIndex are the state these calls share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 處理暫停中的GUI流程
/// </summary>
public class PauseManager : MonoBehaviour
{
	#region global

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static PauseManager instance { get; private set; }

	[SerializeField]
	GameObject m_ArrowGO_L;
    [SerializeField]
    GameObject m_ArrowGO_R;
    [SerializeField]
    Text m_TextTitle;

    /// <summary>
    /// Template page whose Image and Text are copied for every page; it is not itself in
    /// m_AllContents.
    /// </summary>
    [SerializeField]
    Content m_PrefabContent;

    /// <summary>
    /// Pages in slot order, without the skipped slots; null until Awake reaches CreateContents.
    /// </summary>
    List<Content> m_AllContents;
    /// <summary>
    /// A click can push this out of range; ChangeContent clamps it before use.
    /// </summary>
    int m_CurrIndex = 0;

    private void Awake()
    {
        instance = this;

        S_Teletext_Tmp teletextTmp = GameDataDB.TeletextDB.GetData(900);
        // Returning here leaves m_AllContents null, so every later ChangeContent call exits at
        // once.
        if (teletextTmp == null)
        {
            SWDApplication.UniWarningDebug( "Warning:找不到圖說樣版，GUID:" + 900 );
            return;
        }

        SetTitle(teletextTmp.Name);
        CreateContents( teletextTmp );
        ChangeContent();
    }


    /// <summary>
    /// Waits one frame, then deactivates and reactivates the title and the current page, so their
    /// disable and enable callbacks run again.
    /// </summary>
    IEnumerator Test()
    {
        yield return 0;

        if(m_TextTitle != null)
            m_TextTitle.gameObject.SetActive(false);
        if (m_TextTitle != null)
            m_TextTitle.gameObject.SetActive(true);

        if (m_AllContents != null && m_AllContents.Count > m_CurrIndex)
            m_AllContents[m_CurrIndex].Test();
    }


    #endregion

    #region private

    private void SetTitle(string text)
    {
        if (m_TextTitle != null)
            m_TextTitle.text = text;
    }

    /// <summary>
    /// Empty slots are dropped, so page indices shift: if only slots 1, 2 and 4 yield pages, they
    /// become indices 0, 1 and 2.
    /// </summary>
    private void CreateContents(S_Teletext_Tmp teletextTmp)
    {
        m_AllContents = new List<Content>();

        // 1
        Content content = GetContentInstance( teletextTmp.SentenceGUID, teletextTmp.Picture_Atlas_1 );
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 2
        content = GetContentInstance(teletextTmp.SentenceGUID_2, teletextTmp.Picture_Atlas_2);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 3
        content = GetContentInstance(teletextTmp.SentenceGUID_3, teletextTmp.Picture_Atlas_3);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 4
        content = GetContentInstance(teletextTmp.SentenceGUID_4, teletextTmp.Picture_Atlas_4);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 5
        content = GetContentInstance(teletextTmp.SentenceGUID_5, teletextTmp.Picture_Atlas_5);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 6
        content = GetContentInstance(teletextTmp.SentenceGUID_6, teletextTmp.Picture_Atlas_6);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 7
        content = GetContentInstance(teletextTmp.SentenceGUID_7, teletextTmp.Picture_Atlas_7);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 8
        content = GetContentInstance(teletextTmp.SentenceGUID_8, teletextTmp.Picture_Atlas_8);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 9
        content = GetContentInstance(teletextTmp.SentenceGUID_9, teletextTmp.Picture_Atlas_9);
        if (content != null)
        {
            m_AllContents.Add(content);
        }

        // 10
        content = GetContentInstance(teletextTmp.SentenceGUID_10, teletextTmp.Picture_Atlas_10);
        if (content != null)
        {
            m_AllContents.Add(content);
        }
    }

    /// <summary>
    /// Returns null when there is no template or when the slot has neither text nor sprite; a slot
    /// with only one of them still gets a page.
    /// </summary>
    private Content GetContentInstance(int sentenceGUID, string pictureName)
    {
        if (m_PrefabContent == null) 
        {
            return null;
        }


        string str = SentenceManager.GetSystemSentence(sentenceGUID);

        Sprite sprite = null;
        // The picture is looked up as a prefab, and the sprite comes from that prefab's
        // SpriteRenderer.
        GameObject resourceGO = ResourceManager.Instance.GetGameObjectPrefab(pictureName);
        if(resourceGO != null)
        {
            sprite = resourceGO.GetComponent<SpriteRenderer>().sprite;
        }

        if (string.IsNullOrEmpty( str ) && sprite == null )
        {
            return null;
        }

        return m_PrefabContent.Clone(str, sprite);
    }
    #endregion

    #region public
    /// <summary>
    /// Any other name leaves the index unchanged but still refreshes the view.
    /// </summary>
    public void OnClickArrow(string arrowName)
    {
        switch(arrowName)
        {
            case "Arrow_L":
                m_CurrIndex--;
                break;
            case "Arrow_R":
                m_CurrIndex++;
                break;
        }

        ChangeContent();
    }

    public void ChangeContent()
    {
        if (m_AllContents == null || m_AllContents.Count == 0)
        {
            return;
        }

        // Example: with three pages at index 2, a right click makes the index 3, which clamps back
        // to 2 and hides the right arrow.
        m_CurrIndex = Mathf.Clamp(m_CurrIndex, 0, m_AllContents.Count - 1);

        // Every page stays active; only its alpha is faded.
        for ( int i = 0; i < m_AllContents.Count; i++ )
        {
            Content content = m_AllContents[i];
            if ( i == m_CurrIndex)
            {
                content.ShowSwitch(true);
            }
            else
            {
                content.ShowSwitch(false);
            }
        }


        if (m_ArrowGO_L != null)
        {
            if( m_CurrIndex == 0)
            {
                m_ArrowGO_L.SetActive( false );
            }
            else
            {
                m_ArrowGO_L.SetActive( true );
            }
        }

        if (m_ArrowGO_R != null)
        {
            if (m_CurrIndex == m_AllContents.Count-1)
            {
                m_ArrowGO_R.SetActive( false );
            }
            else
            {
                m_ArrowGO_R.SetActive( true );
            }
        }

        // The coroutine runs on SWDApplication.instance, not on this component.
        SWDApplication.instance.StartCoroutine(Test());
    }
    #endregion

    #region Content
    /// <summary>
    /// Plain serializable class that holds one page's Image and Text; it is not a component.
    /// </summary>
    [System.Serializable]
    public class Content
    {

        [SerializeField]
        Image m_ImageContent;
        [SerializeField]
        Text m_TextContent;

        public void SetInstance(Image image, Text text)
        {

            m_ImageContent = image;
            m_TextContent = text;


            // A page without a sprite gets a fully transparent image, so an empty Image draws
            // nothing.
            if( m_ImageContent.sprite == null)
                m_ImageContent.color = new Color(1, 1, 1, 0);
            else
                m_ImageContent.color = new Color(1, 1, 1, 1);

            m_TextContent.gameObject.SetActive( true );
            m_ImageContent.gameObject.SetActive( true );
        }

        public void ShowSwitch(bool active)
        {
            // Fades over 0.25 s on unscaled time, so the fade still runs when Time.timeScale is
            // zero.
            m_TextContent.CrossFadeAlpha( active ? 1 : 0, 0.25f, true );
            m_ImageContent.CrossFadeAlpha( active ? 1 : 0, 0.25f, true );
        }

        /// <summary>
        /// Copies this instance's Image and Text under their own parents, with worldPositionStays
        /// false, so the copies keep the template's local layout.
        /// </summary>
        public Content Clone(string str, Sprite sprite)
        {
            Content content = new Content();

            Image image = Instantiate(m_ImageContent) as Image;
            image.transform.SetParent( m_ImageContent.transform.parent, false );


            Text text = Instantiate(m_TextContent) as Text;
            text.transform.SetParent( m_TextContent.transform.parent, false );
            text.text = str;


            image.sprite = sprite;
            content.SetInstance( image, text );

            return content;
        }

        /// <summary>
        /// Same off-and-on toggle as PauseManager.Test, applied to this page's image and text.
        /// </summary>
        public void Test()
        {
            if(m_ImageContent != null)
                m_ImageContent.gameObject.SetActive(false);
            if (m_ImageContent != null)
                m_ImageContent.gameObject.SetActive( true );

            if (m_TextContent != null)
                m_TextContent.gameObject.SetActive(false);
            if (m_TextContent != null)
                m_TextContent.gameObject.SetActive(true);
        }
    #endregion
    }
}
