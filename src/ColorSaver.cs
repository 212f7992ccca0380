using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using UnityEngine;

namespace ShadowPlay.Util
{
    //유저 정의 색상 저장기
    //XmlSerializer : xml 파일을 읽고 쓰는 기능 제공
    public static class ColorSaver
    {
        //색상과 식별자 상수를 저장할 프리셋 구조체
        [System.Serializable]
        public struct ColorPreset
        {
            public int id;
            public string name;
            public Color color;

            public ColorPreset (string name, Color color)
            {
                // A new preset always starts with id 0; AdjustId later replaces duplicate ids with
                // one above the current maximum.
                this.id = 0;
                this.name = name;
                this.color = color;
            }
        }

        //색상 프리셋 리스트
        public static List<ColorPreset> colors = new List<ColorPreset>();
        public static string[] savedColorNames = new string[0];
        public static int[] savedColorIds = new int[0];

        //color presets 파일
        const string COLOR_FILENAME = "Color/color_presets";
        const string LASTID_FILENAME = "Color/last_id";

        private static int lastId = 0;

        /// <summary>
        /// Loads the presets before any member is used, so the name and id arrays match the loaded
        /// list from the start.
        /// </summary>
        static ColorSaver()
        {
            colors = Load();
            RefreshArrays();
        }

        public static int GetId (string name)
        {
            foreach (ColorPreset c in colors)
            {
                if (c.name.Equals(name))
                {
                    return c.id;
                }
            }
            // -1 means no preset has this name; names are compared case-sensitively with Equals.
            return -1;
        }
        public static Color GetColor (int id)
        {
            foreach (ColorPreset cp in colors)
            {
                if (cp.id == id) return cp.color;
            }
            // An unknown id or name falls back to white instead of failing.
            return Color.white;
        }
        public static Color GetColor (string name)
        {
            foreach (ColorPreset cp in colors)
            {
                if (cp.name.Equals(name)) return cp.color;
            }
            return Color.white;
        }

        /// <summary>
        /// Returns the index in savedColorIds, which matches the list order only as of the last
        /// RefreshArrays call.
        /// </summary>
        public static int GetColorPosition (int id)
        {
            for (int i = 0; i < savedColorIds.Length; i++)
            {
                if (savedColorIds[i] == id)
                {
                    return i;
                }
            }
            return -1;
        }

        //색상 프리셋 리스트를 xml로 저장
        public static void Save ()
        {
            XmlSerializer idSerializer = new XmlSerializer(typeof(int));
            // Save writes under persistentDataPath, the folder the game may write to, and Load reads
            // the presets back from there first.
            string liPath = Application.persistentDataPath + "/" + LASTID_FILENAME;
            string path = Application.persistentDataPath + "/" + COLOR_FILENAME;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(liPath));
            StreamWriter liFilestream = new StreamWriter(new FileStream(liPath, FileMode.Create), System.Text.Encoding.UTF8);
            
            idSerializer.Serialize(liFilestream, lastId);
            liFilestream.Close();

            XmlSerializer serializer = new XmlSerializer(typeof(List<ColorPreset>));
            StreamWriter filestream = new StreamWriter(new FileStream(path, FileMode.Create), System.Text.Encoding.UTF8);
            serializer.Serialize(filestream, colors);
            filestream.Close();

            // Refreshes the cached arrays so that lists built from savedColorNames show the saved
            // state.
            RefreshArrays();
        }

        //색상 프리셋 리스트를 불러옴
        public static List<ColorPreset> Load ()
        {
            // Presets that Save wrote come first, else the ones shipped in Resources.
            string saved = Application.persistentDataPath + "/" + COLOR_FILENAME;
            //리소스 폴더로부터 읽어 들임
            string xml = File.Exists(saved) ? File.ReadAllText(saved) : Resources.Load<TextAsset>(COLOR_FILENAME).text;
            // Throws if neither file is there or the XML is not valid; the static constructor
            // then fails and the class cannot be used.
            XElement element = XElement.Parse(xml);
            XmlSerializer serializer = new XmlSerializer(typeof(List<ColorPreset>));
            return (List<ColorPreset>)serializer.Deserialize(element.CreateReader());
        }

        //lastID돌려놓기
        public static void AdjustId ()
        {

            //가장 마지막 id를 구하고
            lastId = 0;
            foreach (var colorPreset in colors)
            {
                // The maximum id over all presets; it stays 0 for an empty list.
                lastId = lastId < colorPreset.id ? colorPreset.id : lastId;
            }
            //다시 순회하면서 바로 앞의 id(처음은 0)와 같은 것을 찾아서 마지막 id 다음 값을 건네줌
            int prevId = 0;
            for (int i = 0; i < colors.Count; i++)
            {
                // Only a preset whose id matches the id of the one just before it is renumbered,
                // so a duplicate that is not next to its twin is left alone. Example: ids 0,1,1
                // become 2,1,3 when the maximum is 1.
                if (colors[i].id == prevId)
                {
                    var temp = colors[i];
                    // Each renumbered preset gets the next id after the last one given, and lastId
                    // is raised with it; prevId keeps the shared id, so each later twin in a run is
                    // renumbered too. Example: ids 0,0,0,5 become 6,7,8,5.
                    temp.id = ++lastId;
                    colors[i] = temp;
                }
                else prevId = colors[i].id;
            }
        }
        private static void RefreshArrays ()
        {
            savedColorNames = new string[colors.Count];
            savedColorIds = new int[colors.Count];
            for (int i = 0; i < savedColorNames.Length; i++)
            {
                savedColorNames[i] = colors[i].name;
                savedColorIds[i] = colors[i].id;
            }
        }
    }
}
