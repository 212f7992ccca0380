using UnityEngine;
using UnityEngine.UI;

namespace ShadowPlay.Util
{
    //화면에 보드를 꽉 채우도록 사이즈 조절
    [RequireComponent(typeof(AspectRatioFitter))]
    public class RatioFitter : MonoBehaviour
    {
        private void Awake()
        {
            AspectRatioFitter fitter = GetComponent<AspectRatioFitter>();

            // The screen is wider than the board, so the height is the base and sets the width.
            if (fitter.aspectRatio < Camera.main.aspect) //세로가 기준이 됨
            {
                fitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
            }
            else    //가로가 기준
            {
                fitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            }
        }
    }
}
