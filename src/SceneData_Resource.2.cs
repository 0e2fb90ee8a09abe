/*
 * Scene entry for scenes built into the project. IsLoaded always reports true. getAssetBundle
 * loads the level by name at once and ignores the callback and Data, so no progress is reported.
 */
using UnityEngine;
/*
 * 此類別用來繼承自ISceneData,
 * 目的是用來處裡非assetbundle的檔案..
 * 比方說直接從Resource抓出來的
 */
public class SceneData_Resource :ISceneData
{
    public SceneData_Resource(string Name)
        :base(Name)
    {
        m_GameObjectAssetPath = Name;
    }
    override public bool IsLoaded()
    {
        return true;
    }
    override public void getAssetBundle(string SceneName,ResourceEventDelegate resourceEvent, object Data)
    {
		Application.LoadLevel(SceneName);
    }

} //SceneData_Resource
