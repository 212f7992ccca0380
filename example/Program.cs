// The start: does the engine's part (builds a small scene, lets Awake run, runs frames) on the
// engine stand-in, through the real scripts and the data shipped in src/Resources.
using System;
using System.IO;
using System.Xml.Serialization;
using ShadowPlay.Util;
using UnityEngine;
using UnityEngine.UI;

// The scene, as a scene file would set it up: objects built inactive, their fields set, then woken.
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
// Tagged MainCamera so Camera.main finds it; the board's ratio of 1 is fitted against this 16:9
// aspect, as in ScreenTests.
camera.AddComponent<Camera>().aspect = 16f / 9f;

var board = new GameObject("Board");
// Kept inactive until the loop below, because on an active object AddComponent runs Awake at once,
// before the fields set here exist.
board.SetActive(false);
board.AddComponent<RatioFitter>();
var fitter = board.GetComponent<AspectRatioFitter>();
fitter.aspectRatio = 1f;

var grid = new GameObject("Grid");
grid.SetActive(false);
grid.AddComponent<GridLayoutFitter>();
// Only the height matters for the printout; ScreenTests expect a 140-high grid to end with spacing
// 10 and cells 40.
grid.GetComponent<RectTransform>().rect = new Rect(0f, 0f, 600f, 140f);
var group = grid.GetComponent<GridLayoutGroup>();
group.spacing = new Vector2(20f, 20f);

var hint = new GameObject("Hint");
hint.SetActive(false);
hint.AddComponent<LanguageChanger>().key = "hint";

// Set before the displayer wakes, since ScreenTests show its first printed rate taken from the
// delta time at Awake, so here the rates start from 1 / 0.02 = 50.
Time.deltaTime = 0.02f;
var fps = new GameObject("FPS");
fps.SetActive(false);
fps.AddComponent<FrameDisplayer>();

foreach (var obj in new[] { board, grid, hint, fps })
{
    obj.SetActive(true);
}
Console.WriteLine($"Board on a 16:9 screen, aspect ratio {fitter.aspectRatio}: {fitter.aspectMode}");
Console.WriteLine($"Grid 140 high: spacing {group.spacing.y}, cell size {group.cellSize.y}");

Console.WriteLine("FPS drawn over 4 frames of 0.02 s:");
for (int frame = 0; frame < 4; frame++)
{
    fps.SendMessage("OnGUI");
}

Text text = hint.GetComponent<Text>();
Console.WriteLine($"Text in {LanguageManager.Lang}: {text.text}");
// Only the language is set; the text already on the component changes without being written here.
LanguageManager.Lang = Language.english;
Console.WriteLine($"Text in {LanguageManager.Lang}: {text.text}");

// A fresh temporary folder, so Save does not write beside the program, where the data path points
// otherwise.
Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
foreach (var preset in ColorSaver.colors)
{
    // The position is the preset's place in the list, not its id: ColorTests expect id 3 at
    // position 2.
    Console.WriteLine($"Preset {preset.id} {preset.name}: ({preset.color.r}, {preset.color.g}, {preset.color.b}, {preset.color.a}) at {ColorSaver.GetColorPosition(preset.id)}");
}
ColorSaver.AdjustId();
ColorSaver.Save();
Console.WriteLine($"Saved {string.Join(", ", Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Color")))}, read back: {ColorSaver.Load().Count} presets");

// Copied so the cached prefab that GetResource returns every time stays as loaded.
GameObject platform = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.BasicPlatform), null);
platform.transform.position = new Vector3(2f, 3f, 5f);
platform.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-1f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f) };
// Instantiated under the platform's transform so it is saved and restored as the platform's child.
GameObject pad = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.Jumppad), platform.transform);
pad.transform.localPosition = new Vector3(0f, 0.5f, 0f);
pad.GetComponent<SpriteRenderer>().size = new Vector2(1f, 0.25f);

var serializer = new XmlSerializer(typeof(BasicPlatformSerializer));
var xml = new StringWriter();
serializer.Serialize(xml, new BasicPlatformSerializer(platform));
Console.WriteLine(xml);
var saved = (BasicPlatformSerializer)serializer.Deserialize(new StringReader(xml.ToString()));
// A fresh prefab copy takes the saved values; the printed z is not the 5 set above, since
// StageTests expect -1.
GameObject restored = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.BasicPlatform), null);
saved.SetValuesToGameObject(restored);
Transform restoredPad = restored.GetComponentInChildren<ShadowPlay.Jumppad>().transform;
Console.WriteLine($"Restored platform at ({restored.transform.position.x}, {restored.transform.position.y}, {restored.transform.position.z}) with {restored.GetComponent<PolygonCollider2D>().points.Length} collider points, mesh {restored.GetComponent<MeshFilter>().sharedMesh.name}");
Console.WriteLine($"Restored jump pad under it at ({restoredPad.localPosition.x}, {restoredPad.localPosition.y}, {restoredPad.localPosition.z}), sprite size {restoredPad.GetComponent<SpriteRenderer>().size.x} x {restoredPad.GetComponent<SpriteRenderer>().size.y}");
