// Stands in for the Unity engine: renderers, materials, shaders, meshes, sprites and fonts. Nothing is drawn;
// each keeps the values set on it and answers defaults.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public Material[] sharedMaterials = new Material[0];
        bool m_Instanced;

        Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { sharedMaterials = new Material[] { value }; m_Instanced = false; }
        }

        // Reading material gives this renderer its own copy of the shared material, as Unity does.
        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    Material shared = sharedMaterial;
                    sharedMaterial = shared != null ? new Material(shared) : new Material((Shader)null);
                    m_Instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public partial class Sprite : Object { }

    public partial class Shader : Object
    {
        // No shaders are loaded: Find answers a shader object carrying the name asked for.
        public static Shader Find(string name) => new Shader { name = name };
    }

    // Keeps its main colour and texture; other properties are not read back by anything.
    public partial class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; name = source.name; color = source.color; mainTexture = source.mainTexture; }

        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
        public void SetFloat(string name, float value) { }
        public void SetTextureOffset(string name, Vector2 value) { }
        public void SetTextureScale(string name, Vector2 value) { }
    }

    public partial class Mesh : Object
    {
        public int subMeshCount = 1;
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // Reading mesh makes one when none is set.
        public Mesh mesh
        {
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set => sharedMesh = value;
        }
    }

    public partial class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }
}
