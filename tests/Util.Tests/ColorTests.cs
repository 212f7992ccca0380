/*
 * Tests ColorSaver against its shipped presets: lookups by name and by id with their white
 * fallback, the renumbering done by AdjustId, and a Save followed by a Load through a temporary
 * folder. A test that replaces the static preset list or the data path restores the old value in a
 * finally block, so later tests see the shipped data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ShadowPlay.Util;
using UnityEngine;
using Xunit;

namespace Util.Tests
{
    // ColorSaver's list is static: these tests run in one collection, one at a time.
    public class ColorTests
    {
        [Fact]
        public void ShippedPresetsAnswerLookUps ()
        {
            Assert.Equal(3, ColorSaver.GetId("Blue"));
            // Names are matched case-sensitively: "Blue" has id 3, "blue" finds nothing and gives
            // -1.
            Assert.Equal(-1, ColorSaver.GetId("blue"));
            Assert.Equal(new Color(0f, 1f, 0f, 1f), ColorSaver.GetColor(2));
            Assert.Equal(new Color(1f, 1f, 0f, 1f), ColorSaver.GetColor("Yellow"));
            // An unknown id or name gives white rather than failing.
            Assert.Equal(Color.white, ColorSaver.GetColor(99));
            Assert.Equal(Color.white, ColorSaver.GetColor("Purple"));
            Assert.Equal(2, ColorSaver.GetColorPosition(3));
        }

        [Fact]
        public void AdjustIdGivesEachRenumberedPresetItsOwnId ()
        {
            List<ColorSaver.ColorPreset> shipped = ColorSaver.colors;
            try
            {
                // Three presets share id 0, and one has 5; the expected result renumbers the three
                // zeros to 6, 7 and 8 in list order, past the highest id, and leaves 5 alone.
                ColorSaver.colors = new[] { 0, 0, 0, 5 }
                    .Select(id => new ColorSaver.ColorPreset("c", Color.white) { id = id }).ToList();

                ColorSaver.AdjustId();

                Assert.Equal(new[] { 6, 7, 8, 5 }, ColorSaver.colors.Select(c => c.id));
            }
            finally
            {
                ColorSaver.colors = shipped;
            }
        }

        [Fact]
        public void SavedPresetsAreLoadedBack ()
        {
            List<ColorSaver.ColorPreset> shipped = ColorSaver.colors;
            string before = Application.persistentDataPath;
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Application.persistentDataPath = folder;
                // The added preset is expected to end with id 5 after AdjustId, and the last_id
                // file read below holds the same 5.
                ColorSaver.colors = new List<ColorSaver.ColorPreset>(shipped) { new ColorSaver.ColorPreset("Purple", Color.white) { id = 4 } };
                ColorSaver.AdjustId();
                ColorSaver.Save();

                using (var lastId = File.OpenRead(Path.Combine(folder, "Color/last_id")))
                {
                    Assert.Equal(5, new XmlSerializer(typeof(int)).Deserialize(lastId));
                }
                List<ColorSaver.ColorPreset> loaded = ColorSaver.Load();
                Assert.Equal(ColorSaver.colors, loaded);
                Assert.Equal(5, loaded.Last().id);
            }
            finally
            {
                ColorSaver.colors = shipped;
                Application.persistentDataPath = before;
                Directory.Delete(folder, true);
            }
        }
    }
}
