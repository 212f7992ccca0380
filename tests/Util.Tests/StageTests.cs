/*
 * Sends stage objects through XmlSerializer text and checks the restored copies. Each test builds
 * objects by hand or from cached prefabs, wraps them in a serializer type, round-trips it, then
 * writes the values onto fresh prefab copies with the SetValuesTo calls. Links such as a light's
 * path or a switch's walls come back as saved ids, and the test relinks them by passing in the new
 * targets. The z of positions and scales is not carried over.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ShadowPlay;
using ShadowPlay.Util;
using UnityEngine;
using Xunit;

namespace Util.Tests
{
    // ResourcesCacher's cache is static: the tests that use it run in this one collection.
    public class StageTests
    {
        /// <summary>
        /// Only what XmlSerializer writes survives the text, its public fields and read-write
        /// properties, and T needs a public parameterless constructor.
        /// </summary>
        private static T RoundTrip<T> (T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, value);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        /// <summary>
        /// Works on a copy, so fields a test assigns land on copied components rather than on the
        /// cached prefab that GetResource keeps returning.
        /// </summary>
        private static GameObject FromCache (PrefabType type)
        {
            return GameObject.Instantiate(ResourcesCacher.GetResource(type), null);
        }

        [Fact]
        public void ResourcesCacherLoadsEachPrefabOnce ()
        {
            GameObject jumppad = ResourcesCacher.GetResource(PrefabType.Jumppad);

            // The same reference on the second call shows the prefab is cached, not loaded again.
            Assert.Same(jumppad, ResourcesCacher.GetResource(PrefabType.Jumppad));
            Assert.NotNull(jumppad.GetComponent<Jumppad>());
            Assert.NotNull(jumppad.GetComponent<SpriteRenderer>());
            Assert.NotNull(jumppad.GetComponent<BoxCollider2D>());
        }

        [Fact]
        public void PathsLightAndSwitchComeBackAttached ()
        {
            var line = new GameObject("LinePath").AddComponent<LinePath>();
            line.transform.position = new Vector3(1.5f, -2f, 7f);
            line.length = 3f;
            line.direction = new Vector2(0f, 1f);
            var arc = new GameObject("ArcPath").AddComponent<ArcPath>();
            // (0, 0, 0.6, 0.8) is a unit quaternion, since 0.36 + 0.64 = 1, and it must come back
            // exactly.
            arc.transform.rotation = new Quaternion(0f, 0f, 0.6f, 0.8f);
            arc.radius = 2f;
            arc.angle = 90f;
            arc.isLoop = true;
            var light = new GameObject("Light").AddComponent<Lightsource>();
            light.transform.position = new Vector3(4f, 5f, 0f);
            light.attachedTo = line;
            light.limitAngle = true;
            light.angle = 45f;
            light.colorId = 2;
            var wall = new GameObject("SwitchWall").AddComponent<PolygonCollider2D>();
            wall.points = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 2f) };
            var sw = new GameObject("Switch").AddComponent<Switch>();
            sw.colorId = 3;
            sw.attachedWalls = new[] { wall };

            // The serializer type is named but the component is passed, so these serializers
            // convert implicitly from their components; the wall's is built from its GameObject
            // instead.
            LinePathSerializer savedLine = RoundTrip<LinePathSerializer>(line);
            ArcPathSerializer savedArc = RoundTrip<ArcPathSerializer>(arc);
            LightsourceSerializer savedLight = RoundTrip<LightsourceSerializer>(light);
            SwitchWallSerializer savedWall = RoundTrip(new SwitchWallSerializer(wall.gameObject));
            SwitchSerializer savedSwitch = RoundTrip<SwitchSerializer>(sw);

            // A link is saved as the target's id: the light holds the line's id and the switch
            // holds its walls' ids in order.
            Assert.Equal(savedLine.instanceId, savedLight.attachedPathInstanceId);
            Assert.Equal(new[] { savedWall.instanceId }, savedSwitch.attachedWallIds);

            var newLine = FromCache(PrefabType.LinePath).GetComponent<LinePath>();
            savedLine.SetValuesToLinePath(newLine);
            var newArc = FromCache(PrefabType.ArcPath).GetComponent<ArcPath>();
            savedArc.SetValuesToArcPath(newArc);
            var newLight = FromCache(PrefabType.LightSource).GetComponent<Lightsource>();
            // Restoring does not look ids up: the caller passes the already restored line, and
            // later the walls.
            savedLight.SetValuesToLightsource(newLight, newLine);
            GameObject newWall = FromCache(PrefabType.SwitchWall);
            savedWall.SetValuesToGameObject(newWall);
            var newSwitch = FromCache(PrefabType.Switch).GetComponent<Switch>();
            savedSwitch.SetValuesToSwitch(newSwitch, new[] { newWall.GetComponent<PolygonCollider2D>() });

            // The line's z was 7 and comes back as -1; the light goes from 0 to -2 and the switch
            // ends at -3, so depth is set on restore, per type.
            Assert.Equal(new Vector3(1.5f, -2f, -1f), newLine.transform.position);
            Assert.Equal(3f, newLine.length);
            Assert.Equal(new Vector2(0f, 1f), newLine.direction);
            Assert.Equal(arc.transform.rotation, newArc.transform.rotation);
            Assert.Equal((2f, 90f, true), (newArc.radius, newArc.angle, newArc.isLoop));
            Assert.Equal(new Vector3(4f, 5f, -2f), newLight.transform.position);
            Assert.Same(newLine, newLight.attachedTo);
            Assert.Equal((true, 45f, 2), (newLight.limitAngle, newLight.angle, newLight.colorId));
            Assert.Equal(wall.points, newWall.GetComponent<PolygonCollider2D>().points);
            Assert.Equal(-3f, newSwitch.transform.position.z);
            Assert.Equal(3, newSwitch.colorId);
        }

        [Fact]
        public void PlatformComesBackWithItsJumppad ()
        {
            GameObject platform = FromCache(PrefabType.BasicPlatform);
            platform.transform.position = new Vector3(2f, 3f, 5f);
            platform.transform.localScale = new Vector3(4f, 0.5f, 2f);
            platform.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-1f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f) };
            // Parented to the platform; the restored copy is expected to carry a pad under its own
            // transform with these local values.
            GameObject pad = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.Jumppad), platform.transform);
            pad.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            pad.transform.localScale = new Vector3(0.5f, 2f, 3f);
            pad.GetComponent<SpriteRenderer>().size = new Vector2(1f, 0.25f);
            pad.GetComponent<BoxCollider2D>().size = new Vector2(1f, 0.2f);
            GameObject glass = FromCache(PrefabType.Glass);
            // Glass is checked alongside: its sprite size comes back, and no jump pad is added.
            glass.GetComponent<SpriteRenderer>().size = new Vector2(2f, 6f);

            BasicPlatformSerializer saved = RoundTrip(new BasicPlatformSerializer(platform));
            GlassSerializer savedGlass = RoundTrip(new GlassSerializer(glass));
            GameObject restored = FromCache(PrefabType.BasicPlatform);
            saved.SetValuesToGameObject(restored);
            GameObject restoredGlass = FromCache(PrefabType.Glass);
            savedGlass.SetValuesToGameObject(restoredGlass);

            Assert.Equal(new Vector3(2f, 3f, -1f), restored.transform.position);
            Assert.Equal(new Vector3(4f, 0.5f, 1f), restored.transform.localScale);
            Assert.Same(BasicPlatformSerializer.DefaultQuadMesh, restored.GetComponent<MeshFilter>().sharedMesh);
            Assert.NotNull(restored.GetComponent<MeshFilter>().sharedMesh);
            Assert.Equal(platform.GetComponent<PolygonCollider2D>().points, restored.GetComponent<PolygonCollider2D>().points);
            Transform restoredPad = restored.GetComponentInChildren<Jumppad>().transform;
            Assert.Same(restored.transform, restoredPad.parent);
            // Local z 0 becomes -1 and z scale 3 becomes 1; x and y are kept.
            Assert.Equal(new Vector3(0f, 0.5f, -1f), restoredPad.localPosition);
            Assert.Equal(new Vector3(0.5f, 2f, 1f), restoredPad.localScale);
            Assert.Equal(new Vector2(1f, 0.25f), restoredPad.GetComponent<SpriteRenderer>().size);
            Assert.Equal(new Vector2(1f, 0.2f), restoredPad.GetComponent<BoxCollider2D>().size);
            Assert.Equal(new Vector2(2f, 6f), restoredGlass.GetComponent<SpriteRenderer>().size);
            Assert.Null(restoredGlass.GetComponentInChildren<Jumppad>());
        }

        /// <summary>
        /// Five children in order, the one at index 2 named Bound and tagged "bound", the others
        /// Border; each has a BoxCollider2D. The same board is built twice so saved colliders can
        /// be matched by position.
        /// </summary>
        private static GameObject MakeBoard ()
        {
            var board = new GameObject("Board");
            board.AddComponent<GameManager>();
            for (int i = 0; i < 5; i++)
            {
                var child = new GameObject(i == 2 ? "Bound" : "Border") { tag = i == 2 ? "bound" : "Untagged" };
                child.transform.parent = board.transform;
                child.AddComponent<BoxCollider2D>();
            }
            return board;
        }

        [Fact]
        public void BoardComesBackWithItsBoundAndBordersInOrder ()
        {
            GameObject board = MakeBoard();
            board.GetComponent<GameManager>().pauseCnt = 3;
            // The board itself has no collider, so this gives the five children's colliders in
            // child order, the order the comparison below relies on.
            BoxCollider2D[] colliders = board.GetComponentsInChildren<BoxCollider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                // Offsets (i, 0) and sizes (1, i + 1) make each collider distinct; index 4 gets
                // offset (4, 0) and size (1, 5).
                colliders[i].offset = new Vector2(i, 0f);
                colliders[i].size = new Vector2(1f, i + 1f);
                colliders[i].transform.position = new Vector3(0f, 0f, 9f);
                colliders[i].transform.localScale = new Vector3(2f, 3f, 5f);
            }

            GameManagerSerializer saved = RoundTrip(new GameManagerSerializer(board));
            GameObject restored = MakeBoard();
            saved.SetValuesToGameManager(restored);

            Assert.Equal(3, restored.GetComponent<GameManager>().pauseCnt);
            BoxCollider2D[] back = restored.GetComponentsInChildren<BoxCollider2D>();
            Assert.Equal(colliders.Select(c => (c.offset, c.size)), back.Select(c => (c.offset, c.size)));
            // Position z 9 comes back as 0 and scale z 5 as 1, while the x and y scales 2 and 3
            // are kept.
            Assert.Equal(new Vector3(0f, 0f, 0f), back[4].transform.position);
            Assert.Equal(new Vector3(2f, 3f, 1f), back[4].transform.localScale);
        }
    }
}
