// Stand-in for TextMesh Pro (TMPro): a UI text.
namespace TMPro {
    public class TextMeshProUGUI : UnityEngine.UI.Graphic {
        public string text;
    }
}
