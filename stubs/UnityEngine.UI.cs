// Stand-in for the Unity engine's UI package: just the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}
