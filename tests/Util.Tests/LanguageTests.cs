/*
 * Checks that LanguageChanger texts follow LanguageManager.Lang: a text made under korean reads
 * korean, it changes when the language is set later, and setting none leaves korean.
 */
using ShadowPlay.Util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Util.Tests
{
    // The language and the listeners are static: these tests run in one collection, one at a time.
    public class LanguageTests
    {
        private static Text MakeText (string key)
        {
            var obj = new GameObject("Text");
            // Inactive first so the key is set before Awake; the Text returned is brought along by
            // LanguageChanger.
            obj.SetActive(false);
            obj.AddComponent<LanguageChanger>().key = key;
            obj.SetActive(true);
            return obj.GetComponent<Text>();
        }

        [Fact]
        public void TextsFollowTheLanguage ()
        {
            Text start = MakeText("start");
            Text hint = MakeText("hint");
            Assert.Equal("시작", start.text);
            Assert.Equal("클릭하여 시작", hint.text);

            LanguageManager.Lang = Language.english;

            Assert.Equal("Start", start.text);
            Assert.Equal("Click to start", hint.text);
        }

        [Fact]
        public void NoneFallsBackToKorean ()
        {
            LanguageManager.Lang = Language.english;
            Text quit = MakeText("quit");

            LanguageManager.Lang = Language.none;

            Assert.Equal(Language.korean, LanguageManager.Lang);
            Assert.Equal("종료", quit.text);
        }
    }
}
