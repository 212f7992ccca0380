/*
 * Shrinks the grid's spacing and square cell size on Awake when the rect's height is under
 * fourteen times the current vertical spacing, so the height holds fourteen lengths.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPlay.Util
{
    //화면 크기에 맞춰 그리드 레이아웃 셀 사이즈를 수정해줌
    [RequireComponent(typeof(GridLayoutGroup))]
    public class GridLayoutFitter : MonoBehaviour
    {
        private void Awake()
        {
            GridLayoutGroup group = GetComponent<GridLayoutGroup>();
            RectTransform rt = GetComponent<RectTransform>();
            //높이에 딱이면 14
            if (rt.rect.size.y < (group.spacing.y * 14f))
            {
                // Example: height 700 and spacing 60 give 840, which is more than 700, so length
                // is 50, spacing becomes 50 and cells become 200.
                float length = rt.rect.size.y / 14f;
                group.spacing = new Vector2(length, length);
                group.cellSize = new Vector2(length * 4f, length * 4f);
            }
        }
    }
}
