/*
 * On Awake, points this object's required sprite at a scene map named BaseMap_Scene_ plus
 * sceneGUID. That name both fetches the atlas and becomes the sprite name; with no atlas found,
 * the sprite is left unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SceneMapTool : MonoBehaviour{
    [SerializeField]
    private int sceneGUID;

    // Use this for initialization
    void Awake () {
        SetSceneMap();
    }

    /// <summary>
    /// 設定地圖場景圖檔-Atlas,SpriteName
    /// </summary>
    private void SetSceneMap()
    {
        string tmpSpriteName = "BaseMap_Scene_"+sceneGUID;
        UIAtlas tmpAtlas = ResourceManager.Instance.GetSceneMap(tmpSpriteName);
        if (tmpAtlas == null)
        {
            return;
        }

        UISprite tmpSP = GetComponent<UISprite>();
        tmpSP.atlas = tmpAtlas;
        tmpSP.spriteName = tmpSpriteName;
    }
}
