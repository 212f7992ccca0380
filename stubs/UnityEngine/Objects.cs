// A stand-in for the engine's objects and components. It keeps what the scripts rely on: components
// on a GameObject, RequireComponent, Awake once on an active object, SendMessage, a hierarchy of
// transforms and Instantiate. Nothing is drawn or simulated, and world and local values are not
// composed from the hierarchy: each is a field of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceId = 0;
        private int instanceId = Interlocked.Increment(ref lastInstanceId);

        public string name;

        public int GetInstanceID ()
        {
            return instanceId;
        }

        public static T Instantiate<T> (T original, Transform parent) where T : Object
        {
            // Only GameObjects can be copied in this stub, and the copy keeps the original's name;
            // Unity also clones a component given directly and adds "(Clone)" to the name.
            return (T)(Object)((GameObject)(Object)original).Copy(parent);
        }

        /// <summary>
        /// This stub only detaches the object from its parent; Unity destroys the object with its
        /// components and children.
        /// </summary>
        public static void DestroyImmediate (Object obj)
        {
            ((GameObject)obj).transform.parent = null;
        }

        protected Object NewCopy ()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = Interlocked.Increment(ref lastInstanceId);
            return copy;
        }
    }

    public enum PrimitiveType
    {
        Quad
    }

    public class GameObject : Object
    {
        private static readonly Mesh quadMesh = new Mesh { name = "Quad" };

        public string tag = "Untagged";
        public Transform transform;
        private bool active = true;
        private List<Component> components = new List<Component>();

        public GameObject (string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        /// <summary>
        /// Unity's primitive also gets a MeshRenderer and a collider; this stub gives only a
        /// MeshFilter sharing one mesh.
        /// </summary>
        public static GameObject CreatePrimitive (PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            primitive.AddComponent<MeshFilter>().sharedMesh = quadMesh;
            return primitive;
        }

        public T AddComponent<T> () where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent (Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                newTransform.parent = transform.parent;
                transform.parent = null;
                components[0] = transform = newTransform;
            }
            else
            {
                components.Add(component);
            }
            Wake();
            return component;
        }

        public T GetComponent<T> ()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T> ()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>This object's components first, then each child's, depth first, in order.</summary>
        public T[] GetComponentsInChildren<T> ()
        {
            // Inactive objects are included here, while Unity's default call skips them.
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>()))
                .ToArray();
        }

        public void SetActive (bool value)
        {
            active = value;
            Wake();
        }

        /// <summary>Calls the method of that name, public or not, on each MonoBehaviour that has it.</summary>
        public void SendMessage (string methodName)
        {
            // A method that no behaviour has is skipped silently here; Unity's default SendMessage
            // logs an error when nothing receives it.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                    ?.Invoke(behaviour, null);
            }
        }

        /// <summary>Awake runs once for each MonoBehaviour, the first time its object is active.</summary>
        private void Wake ()
        {
            // Only this object's own flag counts: activating a parent does not wake its children
            // here, whereas Unity runs Awake once an object is active in the hierarchy.
            if (!active)
            {
                return;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviour.GetType()
                    .GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                    ?.Invoke(behaviour, null);
            }
        }

        internal GameObject Copy (Transform parent)
        {
            var copy = (GameObject)NewCopy();
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = (Transform)copy.components[0];
            copy.transform.parent = parent;
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            copy.Wake();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T> ()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T> ()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T> ()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public bool CompareTag (string tag)
        {
            return gameObject.tag == tag;
        }

        internal virtual Component CopyTo (GameObject owner)
        {
            var copy = (Component)NewCopy();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        internal override Component CopyTo (GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0f, 0f, 0f, 1f);
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        internal List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Transform parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        internal override Component CopyTo (GameObject owner)
        {
            var copy = (Transform)base.CopyTo(owner);
            copy.children = new List<Transform>();
            copy._parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class PolygonCollider2D : Component
    {
        public Vector2[] points = new Vector2[0];
    }

    public class BoxCollider2D : Component
    {
        public Vector2 offset;
        public Vector2 size;
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size;
    }

    public class Camera : Component
    {
        private static readonly List<Camera> cameras = new List<Camera>();

        public float aspect;

        public Camera ()
        {
            cameras.Add(this);
        }

        /// <summary>The first camera whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent (Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
