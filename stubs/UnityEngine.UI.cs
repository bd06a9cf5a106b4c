// Stand-in for Unity's UI (namespace UnityEngine.UI): only the values that the scripts set and the
// start prints.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
