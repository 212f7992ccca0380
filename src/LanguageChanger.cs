/*
 * Fills the Text component from LanguageManager.strings under key on Awake, and fills it again
 * each time a LanguageChange event is posted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPlay.Util
{
    //string 파일에 정의된 문자열을 활용하여 ui 텍스트를 적용시킴

    [RequireComponent(typeof(Text))]
    public class LanguageChanger : MonoBehaviour
    {
        public string key;
        private Text text;

        private void Awake()
        {
            text = GetComponent<Text>();
            // The dictionary indexer throws KeyNotFoundException when key is not in strings.
            text.text = LanguageManager.strings[key];
            EventManager.AddListener(EventType.LanguageChange, 
                (EventType e, Component c, object[] p) => text.text = LanguageManager.strings[key]);
        }
    }
}
