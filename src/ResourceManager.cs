/*
 * Serves as a lazily created singleton that hands out sounds, UI atlases, textures, prefabs,
 * effects and scene bundles by name. Every category getter except GetScenes first asks that
 * category's ResourceLoader and, when it returns null, falls back to Resources.Load under a
 * matching Assetbundles/ prefix. Atlas getters take the UIAtlas component off the loaded
 * GameObject. PreloadResource separately opens the font and shared UI bundles from the persistent
 * data folder, filling each public field only while it is still null. ReleaseAll clears the ten
 * loaders, and CaptureImage renders a camera into a new Texture2D.
 */
using UnityEngine;
using Object=UnityEngine.Object;

public class ResourceManager
{
    /// <summary>
    /// Backing store for Instance; it stays null until the first access creates the object.
    /// </summary>
    static ResourceManager instance;

    /// <summary>
    /// Layer number stored by SetLayer and written onto a hierarchy by AssginLayer; it is 0 until
    /// SetLayer is called.
    /// </summary>
    private int m_Layer;

    /// <summary>
    /// One loader per asset category, all built in the constructor, so each getter consults only
    /// its own loader and ReleaseAll can clear them one by one.
    /// </summary>
    private ResourceLoader m_SoundLoader;
    private ResourceLoader m_ArtistPortraitLoader;
    private ResourceLoader m_AvatarTextureLoader;
    private ResourceLoader m_CloseUpLoader;
    private ResourceLoader m_GameObejctPrefabLoader;
    private ResourceLoader m_Effect;
    private ResourceLoader m_RoomLoader;
    private ResourceLoader m_SceneMapLoader;
    private ResourceLoader m_UILoader;
    private ResourceLoader m_ScenesLoader;

    /// <summary>
    /// Gate for AssginLayer: while false, that method returns the object with its layers untouched.
    /// </summary>
    public bool EnableAssignLayer = false;
    /// <summary>
    /// The same asset as m_Font cast to Font; it stays null if that bundle's main asset is not a
    /// Font.
    /// </summary>
    public Font baseFont;
    /// <summary>
    /// Main asset of the language-specific font bundle; once it is non-null, PreloadResource does
    /// not reopen that bundle.
    /// </summary>
    public Object m_Font;
    /// <summary>
    /// Main assets of the three BMfont bundles, loaded by PreloadResource and left null if their
    /// file could not be opened.
    /// </summary>
    public Object bmfont_1;
    public Object bmfont_2;
    public Object bmfont_3;
    /// <summary>
    /// Main assets of the CommonUI and UniMessage bundles, filled the same way as the BMfonts;
    /// ReleaseAll does not reset them.
    /// </summary>
    public Object commonUI;
    public Object uniMessage;
    /// <summary>
    /// Project-relative folders for each category, kept alongside the Resources prefixes below; the
    /// UI category also has a separate CN folder.
    /// </summary>
    private static string AssetDataPathArtistPortrait   = "Assets/AssetBundleResource/Atlas/ArtistPortrait/";
    private static string AssetDataPathAvatarTexture    = "Assets/AssetBundleResource/Art/Avatar/";
    private static string AssetDataPathCloseUpAtlas     = "Assets/AssetBundleResource/Atlas/CloseUp/";
    private static string AssetDataPathEffect           = "Assets/AssetBundleResource/Art/Effect/";
    private static string AssetDataPathGameObjectPrefab = "Assets/AssetBundleResource/GameObjectPrefab/";
    private static string AssetDataPathRoomAtlas        = "Assets/AssetBundleResource/Atlas/Room/";
    private static string AssetDataPathSceneMapAtlas    = "Assets/AssetBundleResource/Atlas/SceneMap/";
    private static string AssetDataPathScenes           = "Assets/Scenes/";
    private static string AssetDataPathSounds           = "Assets/AssetBundleResource/Sound/";
    private static string AssetDataPathUIAtlasCN        = "Assets/AssetBundleResourceCN/Atlas/UI/";
    private static string AssetDataPathUIAtlas          = "Assets/AssetBundleResource/Atlas/UI/";
    
/// <summary>
/// Resource Path
/// </summary>
    private static string ResourcesPathArtistPortrait   = "Assetbundles/Atlas/ArtistPortrait/";
    /// <summary>
    /// Each prefix is joined with the requested name for Resources.Load, so a fallback for
    /// GetSound("click") loads "Assetbundles/Sound/click" as an AudioClip.
    /// </summary>
    private static string ResourcesPathAvatarTexture    = "Assetbundles/Art/Avatar/";
    private static string ResourcesPathCloseUpAtlas     = "Assetbundles/Atlas/CloseUp/";
    private static string ResourcesPathEffect           = "Assetbundles/Art/Effect/";
    private static string ResourcesPathGameObjectPrefab = "Assetbundles/GameObjectPrefab/";
    private static string ResourcesPathRoomAtlas        = "Assetbundles/Atlas/Room/";
    private static string ResourcesPathSceneMapAtlas    = "Assetbundles/Atlas/SceneMap/";
    /// <summary>
    /// Unlike the others, this prefix sits under Assets/Scenes/ rather than Assetbundles/, and only
    /// GetResourceScenes reads it.
    /// </summary>
    private static string ResourcesPathScenes           = "Assets/Scenes/";
    private static string ResourcesPathSounds           = "Assetbundles/Sound/";
    private static string ResourcesPathUIAtlas          = "Assetbundles/Atlas/UI/";

    #region [Instance]
    
    /// <summary>
    /// Creates the manager on first read and returns that same object afterwards; the private
    /// constructor makes this the only way to obtain one.
    /// </summary>
    public static ResourceManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResourceManager();
            }

            return instance;
        }
    }
    #endregion
    
    /// <summary>
    /// Builds all ten loaders up front, so no getter and no ReleaseAll call meets a null loader.
    /// Each loader is passed the folder segment of its category.
    /// </summary>
    private ResourceManager()
    {
        m_SoundLoader = new ResourceLoader("/Sound/");
        m_ArtistPortraitLoader = new ResourceLoader("/ArtistPortrait/");
        m_AvatarTextureLoader = new ResourceLoader("/Avatar/");
        m_CloseUpLoader = new ResourceLoader("/CloseUp/");
        m_GameObejctPrefabLoader = new ResourceLoader("/GameObjectPrefab/");
        m_Effect = new ResourceLoader("/Effect/");
        m_RoomLoader = new ResourceLoader("/Room/");
        m_SceneMapLoader = new ResourceLoader("/SceneMap/");
        m_UILoader = new ResourceLoader("/UI/");
        m_ScenesLoader = new ResourceLoader("/Scenes/");
    }
    
    /// <summary>
    /// Opens the font and shared UI bundles from the persistent data folder. Each step runs only
    /// while its field is null, so calling this again retries just the pieces that failed before.
    /// Failures are logged as warnings rather than thrown.
    /// </summary>
    public void PreloadResource()
    {
        string path = string.Empty + Application.persistentDataPath;
        // Every bundle below is read from the GameObjectPrefab subfolder of this path.
        path = Application.persistentDataPath;

        // The font step is skipped when a font is already held here or when SWDApplication already
        // supplies a base font.
        if (this.m_Font == null && SWDApplication.GetBaseFont() == null)
        {
            AssetBundle fontSource = null;

            // The bundle file depends on the current language. For any language other than English
            // or Simplified Chinese, fontSource stays null and the warning branch runs.
            if (SWDApplication.instance.language == LanguageType.English)
            { fontSource = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/dftr5.unity3d"); }
            else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
            { fontSource = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/dfgbh5.unity3d"); }

            if (null != fontSource)
            {
                this.m_Font = fontSource.mainAsset;

                // The asset is kept twice: untyped in m_Font, which guards the reload, and as a
                // Font for glyph requests.
                baseFont = this.m_Font as Font;

                string toState = null;
                // Reads a text asset from Resources and asks the font to rasterize every character
                // in it, so those glyphs are already in the font texture when text first uses
                // them.
                TextAsset asset = Resources.Load("Font/3000") as TextAsset;
                toState = asset.ToString();
                baseFont.RequestCharactersInTexture(toState);
            }
            else
            {
                Debug.LogWarning("m_FontAssetBundle NULL : " + path + "/GameObjectPrefab/dftr5.unity3d");
            }
        }

        if (bmfont_1 == null)
        {
            // Each remaining bundle follows the same pattern: open the file and keep its main
            // asset, or log the path that failed.
            AssetBundle bmFontAssetBundle_1 = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/BMfont01.unity3d");
            if (null != bmFontAssetBundle_1)
            {
                bmfont_1 = bmFontAssetBundle_1.mainAsset;

            }
            else
            {
                Debug.LogWarning("bmFontAssetBundle_1 NULL : " + path + "/GameObjectPrefab/BMfont01.unity3d");
            }
        }

        if (bmfont_2 == null)
        {
            AssetBundle bmFontAssetBundle_2 = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/BMfont02.unity3d");
            if (null != bmFontAssetBundle_2)
            {
                bmfont_2 = bmFontAssetBundle_2.mainAsset;
                
            }
            else
            {
                Debug.LogWarning("bmFontAssetBundle_2 NULL : " + path + "/GameObjectPrefab/BMfont02.unity3d");
            }
        }

        if (bmfont_3 == null)
        {
            AssetBundle bmFontAssetBundle_3 = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/BMfont03.unity3d");
            if (null != bmFontAssetBundle_3)
            {
                bmfont_3 = bmFontAssetBundle_3.mainAsset;
                
            }
            else
            {
                Debug.LogWarning("bmFontAssetBundle_3 NULL : " + path + "/GameObjectPrefab/BMfont03.unity3d");
            }
        }     
       
        if (commonUI == null)
        {
            AssetBundle commonUIAssetBundle = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/CommonUI.unity3d");
            if (null != commonUIAssetBundle)
            {
                commonUI = commonUIAssetBundle.mainAsset;
                
            }
            else
            {
                Debug.LogWarning("commonUIAssetBundle NULL : " + path + "/GameObjectPrefab/CommonUI.unity3d");
            }
        }

        if (uniMessage == null)
        {
            AssetBundle uniMessageAssetBundle = AssetBundle.CreateFromFile(path + "/GameObjectPrefab/UniMessage.unity3d");
            if (null != uniMessageAssetBundle)
            {
                uniMessage = uniMessageAssetBundle.mainAsset;
                
            }
            else
            {
                Debug.LogWarning("uniMessageAssetBundle NULL : " + path + "/GameObjectPrefab/UniMessage.unity3d");
            }
        }
        // Logged at the end of every call, whether or not any bundle loaded.
        Debug.LogWarning("======PreloadResource======");
    }

    /// <summary>
    /// Get Sound
    /// </summary>
    /// <param name="name">Sound name</param>
    /// <returns>Return Sound</returns>
    public AudioClip GetSound(string name)
    {
        // Null or empty names return null before either source is touched; the same guard opens
        // every getter.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // The category loader is tried first, and only a null result triggers the Resources
        // fallback. If the loader returns an object that is not an AudioClip, the cast gives null.
        Object source = m_SoundLoader.GetResourceObj(name);

        if (source == null)
        {
            return this.GetResourceSound(name);
        }
        else
        {
            return source as AudioClip;
        }
    }

    /// <summary>
    /// Get Artist Portrait Atlas
    /// </summary>
    /// <param name="name">ArtistPortrait Atlas name</param>
    /// <returns>Return ArtistPortrait Atlas</returns>
    public UIAtlas GetArtistPortrait(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // A loader hit is a GameObject carrying the atlas as a component, while the fallback loads
        // a UIAtlas directly by type; either way the result is a UIAtlas or null.
        Object source = m_ArtistPortraitLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceArtistPortraitAtlas(name);
        }
        else
        {
            UIAtlas _atlas = (source as GameObject).GetComponent<UIAtlas>();
            return _atlas;
        }
    }

    /// <summary>
    /// Get Scene Map Atlas
    /// </summary>
    /// <param name="name">Scene Map Atlas name</param>
    /// <returns>Return Scene Map Atlas</returns>
    public UIAtlas GetSceneMap(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Same lookup as GetArtistPortrait, but against the scene map loader and the
        // Atlas/SceneMap Resources folder.
        Object source = m_SceneMapLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceSceneMapAtlas(name);
        }
        else
        {
            UIAtlas _atlas = (source as GameObject).GetComponent<UIAtlas>();
            return _atlas;
        }
    }

    /// <summary>
    /// Get CloseUp Atlas
    /// </summary>
    /// <param name="name">CloseUp Atlas name</param>
    /// <returns>Return CloseUp Atlas</returns>
    public UIAtlas GetCloseUp(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Same lookup against the close-up loader, falling back to Assetbundles/Atlas/CloseUp/.
        Object source = m_CloseUpLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceCloseUpAtlas(name);
        }
        else
        {
            UIAtlas _atlas = (source as GameObject).GetComponent<UIAtlas>();
            return _atlas;
        }
    }

    /// <summary>
    /// Get Room Atlas
    /// </summary>
    /// <param name="name">Room Atlas name</param>
    /// <returns>Return Room Atlas</returns>
    public UIAtlas GetRoom(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Same lookup against the room loader, falling back to Assetbundles/Atlas/Room/.
        Object source = m_RoomLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceRoomAtlas(name);
        }
        else
        {
            UIAtlas _atlas = (source as GameObject).GetComponent<UIAtlas>();
            return _atlas;
        }
    }

    /// <summary>
    /// Get UI Atlas
    /// </summary>
    /// <param name="name">UI Atlas name</param>
    /// <returns>Return UI Atlas</returns>
    public UIAtlas GetUI(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Same lookup against the UI loader; the fallback uses Assetbundles/Atlas/UI/, not the CN
        // folder.
        Object source = m_UILoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceUIAtlas(name);
        }
        else
        {
            UIAtlas _atlas = (source as GameObject).GetComponent<UIAtlas>();
            return _atlas;
        }
    }

    /// <summary>
    /// Get AvatarTexture
    /// </summary>
    /// <param name="name">AvatarTexture name</param>
    /// <returns>Return AvatarTexture</returns>
    public Texture2D GetAvatarTexture(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // A loader hit is cast to Texture2D; the fallback loads from Assetbundles/Art/Avatar/ by
        // type.
        Object source = m_AvatarTextureLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceAvatarTexture(name);
        }
        else
        {
            return source as Texture2D;
        }
    }

    /// <summary>
    /// Get GameObjectPrefab
    /// </summary>
    /// <param name="name">GameObjectPrefab name</param>
    /// <returns>Return GameObjectPrefab</returns>
    public GameObject GetGameObjectPrefab(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Returns the prefab itself, not an instance; callers such as RoleInforSystem instantiate
        // it themselves.
        Object source = m_GameObejctPrefabLoader.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceGameObjectPrefab(name);
        }
        else
        {
            return source as GameObject;
        }
    }

    /// <summary>
    /// Get Effect
    /// </summary>
    /// <param name="name">Effect name</param>
    /// <returns>Return Effect</returns>
    public GameObject GetEffect(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Effects follow the prefab path: the loader first, then Assetbundles/Art/Effect/.
        Object source = m_Effect.GetResourceObj(name);

        if (source == null)
        {
            return GetResourceEffect(name);
        }
        else
        {
            return source as GameObject;
        }
    }

    /// <summary>
    /// Get Scenes
    /// </summary>
    /// <param name="name">Scenes name</param>
    /// <returns>Return Scenes AssetBundle</returns>
    public AssetBundle GetScenes(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // When SWDApplication is set to load bundles from local, no scene bundle is looked up and
        // null is returned.
        if (SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL)
        {
            return null;
        }

        // Unlike the other getters, this asks the loader for the AssetBundle itself. There is no
        // Resources fallback, so a miss returns null.
        Object source = m_ScenesLoader.GetAssetBundleObj(name);

        if (source == null)
        {
            return null;
        }
        else
        {
            return source as AssetBundle;
        }
    }

    /// <summary>
    /// Clone Object
    /// </summary>
    /// <param name="sourceObj">Source object</param>
    /// <returns>Return CloneObj</returns>
    private Object CloneObj(Object sourceObj)
    {
        // Unity appends "(Clone)" to instantiated names; copying the source name back keeps the
        // clone findable under the original name.
        Object newObj = Object.Instantiate(sourceObj);
        newObj.name = sourceObj.name;
        return newObj;
    }

    /// <summary>
    /// Clone Object
    /// </summary>
    /// <param name="sourceObj">Source object</param>
    /// <param name="position">Source object position</param>
    /// <returns>Return CloneObj</returns>
    private Object CloneObj(Object sourceObj, Vector3 position)
    {
        // Places the copy at the given position with no rotation (Quaternion.identity).
        Object newObj = Object.Instantiate(sourceObj, position, Quaternion.identity);
        newObj.name = sourceObj.name;
        return newObj;
    }

    /// <summary>
    /// Clone Object
    /// </summary>
    /// <param name="sourceObj">Source object</param>
    /// <param name="position">Source object position</param>
    /// <param name="rotation">Source object rotation</param>
    /// <returns>Return CloneObj</returns>
    private Object CloneObj(Object sourceObj, Vector3 position, Quaternion rotation)
    {
        // Same as the overload above, but with a caller-supplied rotation.
        Object newObj = Object.Instantiate(sourceObj, position, rotation);
        newObj.name = sourceObj.name;
        return newObj;
    }

    /// <summary>
    /// Release All Resource
    /// </summary>
    public void ReleaseAll()
    {
        // Clears all ten loaders. The font, BMfont, commonUI and uniMessage fields filled by
        // PreloadResource are left as they are.
        m_SoundLoader.Clear();
        m_ArtistPortraitLoader.Clear();
        m_AvatarTextureLoader.Clear();
        m_CloseUpLoader.Clear();
        m_GameObejctPrefabLoader.Clear();
        m_Effect.Clear();
        m_RoomLoader.Clear();
        m_SceneMapLoader.Clear();
        m_UILoader.Clear();
        m_ScenesLoader.Clear();
    }

    /// <summary>
    /// Only stores the value; it takes effect when AssginLayer runs with EnableAssignLayer true.
    /// </summary>
    public void SetLayer(int layer)
    {
        m_Layer = layer;
    }

    private GameObject AssginLayer(GameObject gameObject)
    {
        if (EnableAssignLayer)
        {
            // GetComponentsInChildren includes the root's own Transform, so the root and its
            // active descendants all receive m_Layer. This overload skips inactive children.
            Transform[] gameObjects = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in gameObjects)
            {
                t.gameObject.layer = m_Layer;
            }
        }

        return gameObject;
    }

    //--- old resource load ------

    /// <summary>
    /// Get Resource Sound
    /// </summary>
    /// <param name="name">Sound name</param>
    /// <returns>Return Resources/Assetbundles/Sound/name</returns>
    private AudioClip GetResourceSound(string name)
    {
        // The typed Resources.Load result is cast directly; a missing asset yields null rather
        // than an exception, and the same holds for every fallback below.
        AudioClip audioClip = (AudioClip)Resources.Load(ResourcesPathSounds + name, typeof(AudioClip));
        return audioClip;
    }

    /// <summary>
    /// Get Resource ArtistPortrait Atlas
    /// </summary>
    /// <param name="name">ArtistPortrait Atlas name</param>
    /// <returns>Return Resources/Assetbundles/Atlas/ArtistPortrait/name</returns>
    private UIAtlas GetResourceArtistPortraitAtlas(string name)
    {
        UIAtlas obj = (UIAtlas)Resources.Load(ResourcesPathArtistPortrait + name, typeof(UIAtlas));
        return obj;
    }
    /// <summary>
    /// Get Resource CloseUp Atlas
    /// </summary>
    /// <param name="name">CloseUp Atlas name</param>
    /// <returns>Return Resources/Assetbundles/Atlas/CloseUp/name</returns>
    private UIAtlas GetResourceCloseUpAtlas(string name)
    {
        UIAtlas obj = (UIAtlas)Resources.Load(ResourcesPathCloseUpAtlas + name, typeof(UIAtlas));
        return obj;
    }

    /// <summary>
    /// Get Resource Room Atlas
    /// </summary>
    /// <param name="name">Room Atlas name</param>
    /// <returns>Return Resources/Assetbundles/Atlas/Room/name</returns>
    private UIAtlas GetResourceRoomAtlas(string name)
    {
        UIAtlas obj = (UIAtlas)Resources.Load(ResourcesPathRoomAtlas + name, typeof(UIAtlas));
        return obj;
    }

    /// <summary>
    /// Get Resource SceneMap Atlas
    /// </summary>
    /// <param name="name">SceneMap Atlas name</param>
    /// <returns>Return Resources/Assetbundles/Atlas/SceneMap/name</returns>
    private UIAtlas GetResourceSceneMapAtlas(string name)
    {
        UIAtlas obj = (UIAtlas)Resources.Load(ResourcesPathSceneMapAtlas + name, typeof(UIAtlas));
        return obj;
    }

    /// <summary>
    /// Get Resource UI Atlas
    /// </summary>
    /// <param name="name">UI Atlas name</param>
    /// <returns>Return Resources/Assetbundles/Atlas/UI/name</returns>
    private UIAtlas GetResourceUIAtlas(string name)
    {
        UIAtlas obj = (UIAtlas)Resources.Load(ResourcesPathUIAtlas + name, typeof(UIAtlas));
        return obj;
    }

    /// <summary>
    /// Get Resource AvatarTexture
    /// </summary>
    /// <param name="name">AvatarTexture name</param>
    /// <returns>Return Resources/Assetbundles/Art/Avatar/name</returns>
    private Texture2D GetResourceAvatarTexture(string name)
    {
        Texture2D obj = (Texture2D)Resources.Load(ResourcesPathAvatarTexture + name, typeof(Texture2D));
        return obj;
    }

    /// <summary>
    /// Get Resource GameObjectPrefab
    /// </summary>
    /// <param name="name">GameObjectPrefab name</param>
    /// <returns>Return Resources/Assetbundles/GameObjectPrefab/name</returns>
    private GameObject GetResourceGameObjectPrefab(string name)
    {
        GameObject obj = (GameObject)Resources.Load(ResourcesPathGameObjectPrefab + name, typeof(GameObject));
        return obj;
    }

    /// <summary>
    /// Get Resource Effect
    /// </summary>
    /// <param name="name">Effect name</param>
    /// <returns>Return Resources/Assetbundles/Art/Effect/name</returns>
    private GameObject GetResourceEffect(string name)
    {
        GameObject obj = (GameObject)Resources.Load(ResourcesPathEffect + name, typeof(GameObject));
        return obj;
    }

    /// <summary>
    /// Get Resource Scenes
    /// </summary>
    /// <param name="name">Scenes name</param>
    /// <returns>Return Resources/Assets/Scenes/name</returns>
    private GameObject GetResourceScenes(string name)
    {
        // Loads a GameObject from the Assets/Scenes/ prefix, not from the Assetbundles folders
        // used by the other fallbacks.
        GameObject obj = (GameObject)Resources.Load(ResourcesPathScenes + name, typeof(GameObject));
        return obj;
    }

    //--- new resource load ------
    /// <summary>
    /// 截圖
    /// </summary>
    /// <param name="camera">Camara.</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    public Texture2D CaptureImage(Camera camera, int width, int height)
    {
        // ReadPixels copies from whatever RenderTexture is active, so the camera needs a
        // targetTexture at least width by height. The copy starts at the bottom-left corner (0,0).
        Texture2D image = new Texture2D(width, height);
        // Render one frame - update's Camera's targetTexture
        camera.Render();
        // The Render Texture in RenderTexture.active is the one
        //  that will be read by ReadPixels.
        RenderTexture.active = camera.targetTexture;
        // Read the active Render Texture into the image.
        image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the pixels just read to the GPU copy of the texture; without it, drawing
        // the texture would not show them.
        image.Apply();
        // Reset the active Render Texture
        RenderTexture.active = null;
        // Return our image
        return image;
    }
}
