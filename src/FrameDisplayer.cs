using UnityEngine;

namespace ShadowPlay.Util
{
    //게임 FPS를 화면에 보여줌
    public class FrameDisplayer : MonoBehaviour
    {
        private float lastFrame = 0f;
        private int frameCount = 0;
        private float timeCount = 0f;
        public float refreshTime = 0.05f;
        private GUIStyle guiStyle = new GUIStyle();

        private void Awake()
        {
            //GUI 설정
            guiStyle.alignment = TextAnchor.UpperLeft;
            // A large font keeps the number readable on high-resolution screens.
            guiStyle.fontSize = 50;
            guiStyle.normal.textColor = Color.green;

            //시작할 때 한 번 출력하도록
            lastFrame = 1f / Time.deltaTime;
        }

        private void OnGUI()
        {
            // OnGUI can run several times per frame, so the count includes GUI events as well as
            // rendered frames.
            if (timeCount < refreshTime)
            {
                timeCount += Time.deltaTime;
                frameCount++;
            }
            else
            {
                // The divisor is the measured timeCount. Example: 3 calls of 0.02 seconds give
                // 3 / 0.06 = 50.
                lastFrame = frameCount / timeCount;
                timeCount = 0f;
                frameCount = 0;
            }
            // FPS 표시
            GUI.Label(new Rect(0, 0, 300, 100), lastFrame.ToString(), guiStyle);
        }
    }
}
