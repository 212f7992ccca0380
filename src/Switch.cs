/*
 * A component holding a color id and the wall colliders attached to it.
 */
using UnityEngine;

namespace ShadowPlay
{
    public class Switch : MonoBehaviour
    {
        public int colorId;
        public PolygonCollider2D[] attachedWalls;
    }
}
