// Stand-in for the engine's UI (UnityEngine.UI): a label's text and an image's sprite.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
