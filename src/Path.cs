using UnityEngine;

namespace ShadowPlay
{
    //LinePath, ArcPath의 공통 부모
    public abstract class Path : MonoBehaviour
    {
    }
}
