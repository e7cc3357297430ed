// Stand-in for Unity's UI Text component: a text and a colour.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
