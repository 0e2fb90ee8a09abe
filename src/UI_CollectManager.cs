/*
 * Provides editor context-menu commands. Collect finds the distinct atlas names used by child
 * sprites, including inactive ones, and has one UI_CollectTool per atlas clear those sprite
 * references. Endow asks the UI_CollectTool components in children to restore their references.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 收集所有Sprite對應的Atlas並移除Atlas參照。<c>Endow</c>功能復原所有Atlas參照。
/// </summary>
public class UI_CollectManager : MonoBehaviour 
{
	
	public UI_CollectManager(){}
	
	[ContextMenu("收集所有Sprite並移除Atlas參照")]
	public void Collect()
	{
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		List<string> list = new List<string>();
		for(int i = 0; i < sprites.Length ; i++)
		{
			if(sprites[i].atlas == null)
				continue;
			if(!list.Contains(sprites[i].atlas.name))
				list.Add(sprites[i].atlas.name);
		}

		for(int i = 0; i < list.Count ; i++)
		{
			UI_CollectTool tool = GetTool(list[i]);
			tool.Collect();
		}
	}

	[ContextMenu("復原所有Atlas參照")]
	public void Endow()
	{
		UI_CollectTool[] ts = GetComponentsInChildren<UI_CollectTool>();
		for(int i = 0; i < ts.Length; i++)
		{
			ts[i].Endow();
		}
	}

	/// <summary>
	/// Reuses the tool whose atlas name matches. Otherwise it adds a new UI_CollectTool to this
	/// object, so repeated Collect runs create no second tool for the same atlas.
	/// </summary>
	private UI_CollectTool GetTool(string name)
	{
		UI_CollectTool[] ts = GetComponentsInChildren<UI_CollectTool>();
		for(int i = 0; i < ts.Length; i++)
		{
			if(ts[i].GetAtlasName() == name)
				return ts[i];
		}
		UI_CollectTool t = gameObject.AddComponent<UI_CollectTool>();
		t.SetAtlasName(name);
		return t;
	}
}
