/*
 * Keeps the UI strings for one language, read from the strings XML in Resources. The static
 * constructor sets the platform tag and loads the default language; setting Lang reloads the
 * dictionary, stores the language, then posts LanguageChange so listeners read the new values.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace ShadowPlay.Util
{
    //string 파일에서 불러온 문자열을 저장하는 매니저
    public static class LanguageManager
    {
        private static Language _Lang = Language.korean;
        public static Language Lang
        {
            get
            {
                return _Lang;
            }
            set
            {
                // none falls back to korean.
                Language newLang = (value == Language.none) ? Language.korean : value;
                // strings is replaced before the notification, so listeners already read the new
                // language's values.
                strings = LoadStrings(newLang);
                _Lang = newLang;

                EventManager.PostNotification(EventType.LanguageChange, null);
            }
        }

        public static Dictionary<string, string> strings = new Dictionary<string, string>();

        private static string platform;

        static LanguageManager()
        {
            // Set before LoadStrings, which compares each node's platform attribute against it.
            platform = Application.isMobilePlatform ? "mobile" : "pc";
            // Lang is still korean here, from the field initializer.
            strings = LoadStrings(Lang);
        }

        //언어(Lang)에 따른 ui 문자열을 불러옴
        private static Dictionary<string, string> LoadStrings(Language lang)
        {
            Dictionary<string, string> newStrings = new Dictionary<string, string>();

            string xml = Resources.Load<TextAsset>("String/strings").text;
            XElement root = XElement.Parse(xml);
            //root/string 하위에 있는 컬렉션을 select 하여 목록을 가져온 뒤 반복
            foreach (XElement node in root.Elements("string"))
            {
                XAttribute _platform = node.Attribute("platform");
                // A node with no platform attribute is kept on every platform; a node with one is
                // kept only when it matches "mobile" or "pc" as set above.
                if (_platform != null && !platform.Equals(_platform.Value))
                {
                    continue;
                }
                string id = node.Attribute("name").Value;
                // Each kept node needs a name attribute and a child named after the language, or
                // Value throws NullReferenceException; a repeated name makes Add throw
                // ArgumentException.
                string value = node.Element(lang.ToString()).Value;
                newStrings.Add(id, value);
            }
            return newStrings;
        }


    }
}
