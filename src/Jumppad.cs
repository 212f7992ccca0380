/*
 * An empty component whose presence marks an object as a jump pad.
 */
using UnityEngine;

namespace ShadowPlay
{
    public class Jumppad : MonoBehaviour
    {
    }
}
