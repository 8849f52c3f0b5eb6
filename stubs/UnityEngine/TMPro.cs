// Stand-in for TextMeshPro's UI text: it holds the string that the screen shows.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
