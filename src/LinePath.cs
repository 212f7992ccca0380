/*
 * A Path component holding only a length and a 2D direction.
 */
using UnityEngine;

namespace ShadowPlay
{
    public class LinePath : Path
    {
        public float length;
        public Vector2 direction;
    }
}
