/*
 * A component holding a path link, an angle limit, an angle and a color id.
 */
using UnityEngine;

namespace ShadowPlay
{
    public class Lightsource : MonoBehaviour
    {
        public Path attachedTo;
        public bool limitAngle;
        public float angle;
        public int colorId;
    }
}
