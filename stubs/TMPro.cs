// A plain stand-in for TextMeshPro, not TextMeshPro: the text of a UI label.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
