// Stands in for the Unity engine: UnityEngine.UI Graphic, Image and Text. Nothing is drawn; they keep the values set on them.
namespace UnityEngine.UI
{
    public partial class Graphic : Behaviour
    {
        public Color color = Color.white;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public partial class Image : Graphic
    {
        public Sprite sprite;
    }

    public partial class Text : Graphic
    {
        public string text = "";
    }
}
