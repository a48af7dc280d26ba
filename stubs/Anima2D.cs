// Stand-in for Anima2D: a sprite mesh part with its tint.
namespace Anima2D {
    public class SpriteMeshInstance : UnityEngine.Behaviour {
        public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1, 1);
    }
}
