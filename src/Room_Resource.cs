/*
 * Development-mode room loader that reads the prefab from Resources at "Assetbundles/Room/<name>"
 * and answers the callback in the same call.
 */
using UnityEngine;

public class Room_Resource : IRoom
{
  public Room_Resource(string Name) : base(Name)
  {
    // Unity Resource下的Sprite都有封包成AssetBundles
    string _PackageFileName = "Room/" + Name ;
    this.m_GameObjectAssetPath = "Assetbundles/" + _PackageFileName;
  }
  //--------------------------------------
  public override bool IsLoaded()
  {
    GameObject _Resource = Resources.Load(m_GameObjectAssetPath) as GameObject;
    if (_Resource == null)
    {
      Debug.LogWarning("Room_Resource指定的料件不存在:"+ m_GameObjectAssetPath);
      return false;
    }
    return true;
  }
  //--------------------------------------
  private GameObject m_GameObjectAsset    = null;
  public override void getAssetBundle(IRoom.ResourceEventDelegate resourceEvent, object Data)
  {
    if (m_GameObjectAsset == null)
    {
      // Loaded once and cached until Unload.
      m_GameObjectAsset = Resources.Load(m_GameObjectAssetPath) as GameObject;
    }

    // A missing prefab is logged and the callback is skipped.
    if (null == m_GameObjectAsset)
    {
      Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
      return;
    }
    resourceEvent(m_GameObjectAsset, Data);
  }
  //--------------------------------------
  public override void Unload()
  {
    m_GameObjectAsset = null;
  }
}
