/*
 * Holds one parsed update list per resource category name and offers global calls that unload or
 * reset every generator's loaders. The lists must be registered before any generator's Init runs,
 * because the generators call GetAllFileName on the result without a null check.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class C_ResourcePathMgr 
{
  private static Dictionary<string,C_ResourcePath> m_AllResourcePath = new Dictionary<string, C_ResourcePath>();
  private static void LoadFromFile(string ResourceName , WWW www ,string root_url)
  {
    C_ResourcePath _ResourcePath = new C_ResourcePath();

    if (_ResourcePath.ParserFromString(www.text,root_url,ResourceName))
    {
      Debug.Log("從["+ www.url + "]載入["+_ResourcePath.GetSize()+"]筆資料");
      // Only a successful parse adds the response size to the global download total.
      C_AssetBundleMgr.DownLoadSize += www.size;
    }
    else
    {
      Debug.Log("從["+ www.url + "]載入失敗");
    }
    // The list is stored even when parsing failed. For a name already present the new list is
    // dropped and the first one stays.
    if (m_AllResourcePath.ContainsKey(ResourceName) == false)
    {
      m_AllResourcePath.Add(ResourceName,_ResourcePath);
    }
  }
  //-------------------------------
  public static C_ResourcePath GetResourcePath(string ResourceName)
  {
    if (m_AllResourcePath.ContainsKey(ResourceName))
    {
      return m_AllResourcePath[ResourceName];
    }
    Debug.LogWarning("下載資源列表中沒有此項[" + ResourceName + "]記錄");
    return null;
  }
  //-------------------------------
  public static void UnloadAllResources()
  {
    ArtistPortraitGenerator.Unload();
    AvatarTextureGenerator.Unload();
    CloseUpGenerator.Unload();
    EffectGenerator.Unload();
    RoomGenerator.Unload();
    GameObjectPrefabGenerator.Unload();
    UIGenerator.Unload();
    MovieGenerator.Unload();
  }

	public static void resetGeneratorAssetBundleLoader()
	{
		ArtistPortrait_AssertBundle.resetAssetBundle();
		AvatarTexture_AssetBundle.resetAssetBundle();
		CloseUpGenerator.resetCloseUpDB();
		Effect_AssertBundle.resetAssetBundle();
		Room_AssetBundle.resetAssetBundle();
		GameObjectPrefab_AssetBundle.resetAssetBundle();
		UI_AssertBundle.resetAssetBundle();
		Movie_AssetBundle.resetAssetBundle();
	}
}
