/*
 * A Path component holding only a radius, an angle and a loop flag.
 */
namespace ShadowPlay
{
    public class ArcPath : Path
    {
        public float radius;
        public float angle;
        public bool isLoop;
    }
}
