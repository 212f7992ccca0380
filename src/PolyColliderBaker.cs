/*
 * An empty component: adding it also adds a PolygonCollider2D, and it runs in edit mode.
 */
using UnityEngine;

namespace ShadowPlay.Util
{
    [RequireComponent(typeof(PolygonCollider2D))]
    [ExecuteInEditMode]
    public class PolyColliderBaker : MonoBehaviour
    {
    }
}
