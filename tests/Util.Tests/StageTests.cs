using System.IO;
using System.Xml.Serialization;
using ShadowPlay;
using ShadowPlay.Util;
using UnityEngine;
using Xunit;

namespace Util.Tests
{
    public class StageTests
    {
        private static T RoundTrip<T> (T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, value);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void LinePathComesBackThroughXml ()
        {
            var path = new GameObject("LinePath").AddComponent<LinePath>();
            path.transform.position = new Vector3(1.5f, -2f, 7f);
            path.length = 3f;
            path.direction = new Vector2(0f, 1f);

            LinePathSerializer saved = RoundTrip<LinePathSerializer>(path);
            var restored = new GameObject("LinePath").AddComponent<LinePath>();
            saved.SetValuesToLinePath(restored);

            Assert.Equal(path.gameObject.GetInstanceID(), saved.instanceId);
            Assert.Equal(new Vector3(1.5f, -2f, -1f), restored.transform.position);
            Assert.Equal(3f, restored.length);
            Assert.Equal(new Vector2(0f, 1f), restored.direction);
        }
    }
}
