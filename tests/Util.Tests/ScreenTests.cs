/*
 * Checks the screen helpers by driving them with frames sent through SendMessage: FrameDisplayer's
 * printed rate, GridLayoutFitter on a short and a tall grid, RatioFitter's mode against a 16:9
 * main camera, and the collider PolyColliderBaker brings.
 */
using System;
using System.IO;
using ShadowPlay.Util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Util.Tests
{
    public class ScreenTests
    {
        // The only test that swaps standard output, where the stand-in's GUI.Label writes.
        [Fact]
        public void FrameDisplayerShowsTheFramesOverTheTimeTheyTook ()
        {
            TextWriter before = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The object is active, so Awake runs inside AddComponent at 0.1 s; the first
                // line, 10, is 1 / 0.1, and after frames of 0.02 s the fourth is near 1 / 0.02 =
                // 50.
                Time.deltaTime = 0.1f;
                var obj = new GameObject("FPS");
                obj.AddComponent<FrameDisplayer>();
                Time.deltaTime = 0.02f;
                for (int frame = 0; frame < 4; frame++)
                {
                    obj.SendMessage("OnGUI");
                }
            }
            finally
            {
                Console.SetOut(before);
            }

            string[] shown = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(4, shown.Length);
            Assert.Equal(10f, float.Parse(shown[0]));
            // A range, not equality, because 1 / 0.02 in float is not exactly 50.
            Assert.InRange(float.Parse(shown[3]), 49.9f, 50.1f);
        }

        /// <summary>
        /// The group is fetched, not added: it comes with GridLayoutFitter, and its
        /// RequireComponent puts a RectTransform in the plain Transform's place before the height
        /// is set and activation wakes the fitter.
        /// </summary>
        private static GridLayoutGroup FitGrid (float height)
        {
            var obj = new GameObject("Grid");
            obj.SetActive(false);
            obj.AddComponent<GridLayoutFitter>();
            obj.GetComponent<RectTransform>().rect = new Rect(0f, 0f, 300f, height);
            var group = obj.GetComponent<GridLayoutGroup>();
            group.spacing = new Vector2(20f, 20f);
            obj.SetActive(true);
            return group;
        }

        [Fact]
        public void GridLayoutFitterShrinksOnlyAShortGrid ()
        {
            // At 140 high the spacing halves from 20 to 10 and cells shrink from the default 100
            // to 40; at 560 nothing changes.
            GridLayoutGroup shortGrid = FitGrid(140f);
            Assert.Equal(new Vector2(10f, 10f), shortGrid.spacing);
            Assert.Equal(new Vector2(40f, 40f), shortGrid.cellSize);

            GridLayoutGroup tallGrid = FitGrid(560f);
            Assert.Equal(new Vector2(20f, 20f), tallGrid.spacing);
            Assert.Equal(new Vector2(100f, 100f), tallGrid.cellSize);
        }

        private static AspectRatioFitter FitBoard (float aspectRatio)
        {
            var obj = new GameObject("Board");
            obj.SetActive(false);
            obj.AddComponent<RatioFitter>();
            var fitter = obj.GetComponent<AspectRatioFitter>();
            fitter.aspectRatio = aspectRatio;
            obj.SetActive(true);
            return fitter;
        }

        [Fact]
        public void RatioFitterFitsTheBoardToTheScreen ()
        {
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            // 16:9 is about 1.78: a board ratio of 1, below it, gets HeightControlsWidth, and 2.5,
            // above it, gets WidthControlsHeight.
            camera.AddComponent<Camera>().aspect = 16f / 9f;

            Assert.Equal(AspectRatioFitter.AspectMode.HeightControlsWidth, FitBoard(1f).aspectMode);
            Assert.Equal(AspectRatioFitter.AspectMode.WidthControlsHeight, FitBoard(2.5f).aspectMode);
        }

        [Fact]
        public void PolyColliderBakerBringsAPolygonCollider ()
        {
            var obj = new GameObject("Wall");
            obj.AddComponent<PolyColliderBaker>();
            Assert.NotNull(obj.GetComponent<PolygonCollider2D>());
        }
    }
}
