/*
 * Assigns one atlas, fetched by name from ResourceManager in Awake, to every non-null sprite in
 * the list; it does nothing when the name is empty, the list is empty, or no atlas is found.
 */
using UnityEngine;

public class UI_SetAtlas : MonoBehaviour
{
    [SerializeField]
    string m_AtlasName;
    [SerializeField]
    UISprite[] m_Sprites;

    void Awake()
    {
        if (string.IsNullOrEmpty(m_AtlasName))
            return;
        if (m_Sprites == null || m_Sprites.Length == 0)
            return;
       
        UIAtlas atlas = ResourceManager.Instance.GetUI(m_AtlasName);
        if (atlas == null)
            return;

        for (int i = 0; i < m_Sprites.Length; i++)
        {
            if (m_Sprites[i] != null)
                m_Sprites[i].atlas = atlas;
        }
    }
}
