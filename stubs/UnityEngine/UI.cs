// A stand-in for the engine's UI components: the values that the scripts read and set, no layout.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 spacing;
        public Vector2 cellSize = new Vector2(100f, 100f);
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode
        {
            None,
            WidthControlsHeight,
            HeightControlsWidth
        }

        public float aspectRatio = 1f;
        public AspectMode aspectMode;
    }
}
