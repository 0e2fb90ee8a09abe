// Stands in for the Unity engine: UnityEngine.Camera. Nothing is drawn; the camera keeps the values set on it,
// and maps screen and world points through its position, orthographic size or field of view (rotation ignored).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public float depth;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float[] layerCullDistances = new float[32];
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        public Camera() { s_All.Add(this); }

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c == null);
                return s_All.Find(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
            }
        }

        public void Render() { }

        float pixelWidth => rect.width * (targetTexture != null ? targetTexture.width : Screen.width);
        float pixelHeight => rect.height * (targetTexture != null ? targetTexture.height : Screen.height);

        // half height of the view at distance z in front of the camera
        float HalfHeight(float z) => orthographic ? orthographicSize : z * System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float w = pixelWidth, h = pixelHeight, hh = HalfHeight(p.z);
            float nx = w > 0f ? p.x / w * 2f - 1f : 0f, ny = h > 0f ? p.y / h * 2f - 1f : 0f;
            return transform.position + new Vector3(nx * hh * (h > 0f ? w / h : 1f), ny * hh, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float w = pixelWidth, h = pixelHeight, hh = HalfHeight(d.z);
            if (hh == 0f || h == 0f) return new Vector3(0f, 0f, d.z);
            return new Vector3((d.x / (hh * w / h) + 1f) * 0.5f * w, (d.y / hh + 1f) * 0.5f * h, d.z);
        }
    }
}
