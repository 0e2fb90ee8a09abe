/*
 * Holds one atlas name and the sprites detached from it. Collect clears the atlas on each child
 * sprite, inactive ones included, whose atlas has that name, and stores those sprites in a
 * serialized array. Endow, which also runs in Awake, loads the atlas by name through
 * ResourceManager and reassigns it to the stored sprites.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 橋接atlas及sprite，可執行回收(移除atlas參考)，及復原atlas參考。
/// </summary>
public class UI_CollectTool : MonoBehaviour
{
	
	[SerializeField] private string m_AtlasName;
    [SerializeField] private UISprite[] m_AllSprites;
	
	public UI_CollectTool(){}
	
	[ContextMenu("Collect")]
    public void Collect()
    {
		if(string.IsNullOrEmpty(m_AtlasName))
			return;
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		List<UISprite> list = new List<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
			if(sprites[i].atlas == null)
				continue;
            if (sprites[i].atlas.name != m_AtlasName)
                continue;
			sprites[i].atlas = null;
            list.Add(sprites[i]);
        }
        // An empty result leaves the stored array as it was. A second Collect, after the sprites
        // were already cleared, therefore keeps the earlier list.
        if (list.Count > 0)
            m_AllSprites = list.ToArray();
    }
	
	[ContextMenu("Endow")]
    public void Endow()
    {
		if(string.IsNullOrEmpty(m_AtlasName))
			return;
		if(m_AllSprites == null)
			return;
        // If the atlas cannot be loaded, the stored sprites keep a null atlas.
        UIAtlas atlas = ResourceManager.Instance.GetUI(m_AtlasName);
        if (atlas == null)
            return;
        for (int i = 0; i < m_AllSprites.Length; i++)
        {
			// Stored sprites that were destroyed after collection are skipped.
			if(m_AllSprites[i] == null)
				continue;
			m_AllSprites[i].atlas = atlas;
        }
    }
	
	public void SetAtlasName(string atlasName)
	{
		m_AtlasName = atlasName;
	}
	
	public string GetAtlasName()
	{
		return m_AtlasName;
	}
	
	void Awake()
	{
		Endow();	
	}
}
