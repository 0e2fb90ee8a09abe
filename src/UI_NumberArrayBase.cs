/*
 * Draws an integer as a row of digit sprites cloned from a prefab, and redraws only when the
 * subclass's GetValue result changes. Update compares that result with the cached m_CurrValue and,
 * on a change, calls SetValueSprite. SetValueSprite destroys the old digits through ClearSprites,
 * clones one sprite per decimal digit and places each with GetOffset, using the prefab's size.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class UI_NumberArrayBase : MonoBehaviour
{
    private enum EAlignment
    {
        Left,
        Middle,
        Right
    }

    [SerializeField]
    private UI_NumberArrayBase.EAlignment m_Alignment = UI_NumberArrayBase.EAlignment.Middle;

    [SerializeField]
    protected string m_SpriteName;

    [SerializeField]
    private UISprite m_UISprNumberPrefab;

    protected List<UISprite> m_AllSprites;

    /// <summary>
    /// Starts at int.MaxValue so the first Update nearly always draws.
    /// </summary>
    protected int m_CurrValue = int.MaxValue;

    protected abstract int GetValue();

    protected void Update()
    {
        if (m_CurrValue == GetValue())
        {
            return;
        }
        m_CurrValue = GetValue();
        SetValueSprite(GetValue());
    }

    protected UISprite GetNumberSprite()
    {
        if (m_UISprNumberPrefab == null)
        {
            return null;
        }
        UISprite uISprite = Object.Instantiate(m_UISprNumberPrefab) as UISprite;
        // Clones sit beside the prefab, so they share the local space the offsets are computed in.
        // Reparenting keeps the world transform, so local scale is reset to one.
        uISprite.transform.parent = m_UISprNumberPrefab.transform.parent;
        uISprite.transform.localScale = Vector3.one;
        return uISprite;
    }

    protected virtual void SetValueSprite(int value)
    {
        ClearSprites();
        string text = value.ToString();
        Vector2 spriteSize = GetSpriteSize();
        // Spacing is 85% of the prefab's size, so neighbouring digits sit slightly closer than
        // their own width.
        spriteSize *= 0.85f;
        m_AllSprites = new List<UISprite>();
        for (int i = 0; i < text.Length; i++)
        {
            UISprite numberSprite = GetNumberSprite();
            // The sprite name is m_SpriteName followed by the digit 0 to 9.
            numberSprite.spriteName = m_SpriteName + int.Parse(text[i].ToString());
            Vector3 offset = GetOffset(spriteSize, i, text.Length);
            numberSprite.transform.localPosition = offset;
            numberSprite.gameObject.SetActive(true);
            m_AllSprites.Add(numberSprite);
        }
    }

    /// <summary>
    /// With spacing w and total 3, Middle gives -w, 0 and w. Left gives -2.5w, -1.5w and -0.5w, so
    /// the row ends at the origin. Right gives 0.5w, 1.5w and 2.5w, so the row starts there.
    /// </summary>
    protected Vector3 GetOffset(Vector2 size, int index, int total)
    {
        switch (m_Alignment)
        {
            case UI_NumberArrayBase.EAlignment.Left:
                return new Vector3(-size.x * (total - index - 1) - size.x * 0.5f, 0f, 0f);
            case UI_NumberArrayBase.EAlignment.Right:
                return new Vector3(size.x * index + size.x * 0.5f, 0f, 0f);
            case UI_NumberArrayBase.EAlignment.Middle:
                return new Vector3(size.x * total * 0.5f + size.x * 0.5f, 0f, 0f) - new Vector3(size.x * (total - index), 0f, 0f);
        }
        return Vector3.zero;
    }

    protected Vector2 GetSpriteSize()
    {
        if (m_UISprNumberPrefab == null)
        {
            return Vector2.zero;
        }
        return m_UISprNumberPrefab.localSize;
    }

    protected void ClearSprites()
    {
        if (m_AllSprites == null)
        {
            return;
        }
        for (int i = 0; i < m_AllSprites.Count; i++)
        {
            Object.Destroy(m_AllSprites[i].gameObject);
        }
        m_AllSprites = null;
    }
}
