/*
 * A component holding one pause count, restored by GameManagerSerializer in StageTests.
 */
using UnityEngine;

namespace ShadowPlay
{
    public class GameManager : MonoBehaviour
    {
        public int pauseCnt;
    }
}
