/*
 * Copies the state of level objects out of Unity components into plain serializable structs and
 * writes it back. Each struct is filled by an implicit conversion or a constructor, and a Set
 * method applies the stored values to a target. Vector2Serializer and QuaternionSerializer hold
 * vectors and rotations as plain floats, and their implicit conversions let Unity values be
 * assigned straight to fields. Links between objects are kept as GameObject instance IDs, and the
 * Set methods take the already resolved objects as arguments. Z positions are not stored: each Set
 * method writes a fixed depth for its kind of object.
 */
using UnityEngine;

namespace ShadowPlay.Util
{
    //Serializable 키워드가 있는 클래스만 Xml 파일화 가능
    //따라서 Vector2(Serializable 키워드 없음)를 사용해야 하는 변수는 Vector2Serializer로

    [System.Serializable]
    public struct Vector2Serializer
    {
        public float x;
        public float y;
        public Vector2Serializer (float x, float y)
        {
            this.x = x; this.y = y;
        }
        //형변환 연산 재정의
        public static implicit operator Vector2Serializer (Vector2 v)
        {
            return new Vector2Serializer(v.x, v.y);
        }
        public static implicit operator Vector2 (Vector2Serializer vs)
        {
            return new Vector2(vs.x, vs.y);
        }

        /// <summary>
        /// Going in, z is dropped; coming out through the Vector3 conversion below, z is 0.
        /// Example: (1, 2, 5) is stored as (1, 2) and restored as (1, 2, 0).
        /// </summary>
        public static implicit operator Vector2Serializer (Vector3 v)
        {
            return new Vector2Serializer(v.x, v.y);
        }
        public static implicit operator Vector3 (Vector2Serializer vs)
        {
            return new Vector3(vs.x, vs.y);
        }
    }

    /// <summary>
    /// The four raw components are kept and handed back to the Quaternion constructor unchanged, so
    /// the round trip gives the same values.
    /// </summary>
    [System.Serializable]
    public struct QuaternionSerializer
    {
        public float x;
        public float y;
        public float z;
        public float w;
        public QuaternionSerializer (float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static implicit operator QuaternionSerializer (Quaternion q)
        {
            return new QuaternionSerializer(q.x, q.y, q.z, q.w);
        }
        public static implicit operator Quaternion (QuaternionSerializer qs)
        {
            return new Quaternion(qs.x, qs.y, qs.z, qs.w);
        }
    }

    /// <summary>
    /// Captures the GameManager pause count and the board's BoxCollider2D layout: the collider
    /// tagged bound, and every other collider as one of four borders with its offset and size.
    /// </summary>
    [System.Serializable]
    public struct GameManagerSerializer
    {
        public Vector2Serializer colliderBoundOffset;
        public Vector2Serializer colliderBoundSize;

        public Vector2Serializer borderPosition;
        public Vector2Serializer borderScale;
        public Vector2Serializer[] borderOffests;
        public Vector2Serializer[] borderSizes;

        /// <summary>
        /// Copied from GameManager.pauseCnt and written back to it.
        /// </summary>
        public int pauseCount;

        public GameManagerSerializer (GameObject obj)
        {
            this.pauseCount = obj.GetComponentInChildren<GameManager>().pauseCnt;
            // These defaults stay when no collider is tagged bound or fewer than four border
            // colliders are found.
            this.colliderBoundOffset = this.colliderBoundSize = Vector2.zero;

            this.borderPosition = Vector2.zero;
            this.borderScale = Vector2.one;
            this.borderOffests = new Vector2Serializer[4];
            this.borderSizes = new Vector2Serializer[4];

            //보드 컴포넌트의 BoxCollider2D는 border[4]와 bound로 5개
            int index = 0;
            // Borders are stored by their place in this array, and SetValuesToGameManager walks
            // the target's colliders the same way, so border i on the target gets entry i; both
            // hierarchies need their colliders in matching order.
            var boardCollider2Ds = obj.GetComponentsInChildren<BoxCollider2D>();
            foreach (var collider in boardCollider2Ds)
            {
                if (collider.CompareTag("bound"))
                {
                    colliderBoundOffset = collider.offset;
                    colliderBoundSize = collider.size;
                }
                else
                {
                    // The arrays have four slots, so a fifth untagged collider throws
                    // IndexOutOfRangeException.
                    borderOffests[index] = collider.offset;
                    borderSizes[index] = collider.size;
                    index++;
                    
                    // Only the fourth border's transform is read: its world position and local
                    // scale, each cut to x and y.
                    if (index == 4)
                    {
                        //어차피 4개 모두 position, scale에 대해 같은 값을 가지므로 한 번만 저장 
                        borderPosition = collider.transform.position;
                        borderScale = collider.transform.localScale;
                    }
                }
            }
        }

        /// <summary>
        /// target needs a GameManager in its children and a collider layout like the captured one,
        /// with no more untagged colliders than there are stored border entries.
        /// </summary>
        public void SetValuesToGameManager (GameObject target)
        {
            target.GetComponentInChildren<GameManager>().pauseCnt = this.pauseCount;
            int index = 0;
            var boardCollider2Ds = target.GetComponentsInChildren<BoxCollider2D>();
            foreach (var collider in boardCollider2Ds)
            {
                if (collider.CompareTag("bound"))
                {
                    collider.offset = colliderBoundOffset;
                    collider.size = colliderBoundSize;
                }
                else
                {
                    collider.offset = borderOffests[index];
                    collider.size = borderSizes[index];
                    index++;
                    if (index == 4)
                    {
                        collider.transform.position = borderPosition;
                        // Position goes back through the Vector3 conversion with z 0; scale z is
                        // set to 1.
                        collider.transform.localScale = new Vector3(borderScale.x, borderScale.y, 1f);
                    }
                }
            }
        }
    }


    //Quaternion 등이 포함되어 있기 때문에 커스텀 구조체를 직렬화 클래스로 따로 만듦
    [System.Serializable]
    public struct LightsourceSerializer
    {
        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        /// <summary>
        /// Instance ID of the attached path's GameObject, the same value LinePathSerializer and
        /// ArcPathSerializer store as instanceId, or null when the light source has no path.
        /// </summary>
        public int? attachedPathInstanceId;
        public bool limitAngle;
        public float angle;
        public int colorId;


        public static implicit operator LightsourceSerializer (Lightsource ls)
        {

            // Position keeps x and y only; rotation keeps all four components.
            LightsourceSerializer instance = new LightsourceSerializer
            {
                position = ls.transform.position,
                rotation = ls.transform.rotation,
                attachedPathInstanceId = (ls.attachedTo != null) ? ls.attachedTo.gameObject.GetInstanceID() : (int?)null,
                limitAngle = ls.limitAngle,
                angle = ls.angle,
                colorId = ls.colorId
            };

            return instance;
        }

        /// <summary>
        /// attachedTo is passed in, not looked up from attachedPathInstanceId, so the caller turns
        /// the ID into a path or passes null.
        /// </summary>
        public void SetValuesToLightsource (Lightsource target, Path attachedTo)
        {
            // Light sources go at z -2, against -1 for paths and platforms and -3 for switches.
            target.transform.position = new Vector3(position.x, position.y, -2f);
            target.transform.rotation = rotation;
            target.attachedTo = attachedTo;
            target.limitAngle = limitAngle;
            target.angle = angle;
            target.colorId = colorId;
        }

    }

    /// <summary>
    /// Stores a straight path's position, length and direction, plus the instance ID that
    /// LightsourceSerializer uses to name its path.
    /// </summary>
    [System.Serializable]
    public struct LinePathSerializer
    {
        public int instanceId;
        public Vector2Serializer position;
        public float length;
        public Vector2Serializer direction;

        public static implicit operator LinePathSerializer (LinePath lp)
        {

            LinePathSerializer instance = new LinePathSerializer
            {
                instanceId = lp.gameObject.GetInstanceID(),
                position = lp.transform.position,
                length = lp.length,
                direction = lp.direction

            };

            return instance;
        }

        public void SetValuesToLinePath (LinePath target)
        {
            // instanceId is not written back, so target keeps its own ID; paths go at z -1.
            target.transform.position = new Vector3(position.x, position.y, -1f);
            target.length = length;
            target.direction = direction;
        }

    }

    /// <summary>
    /// Same pattern as LinePathSerializer for arc paths, adding rotation, radius, angle and the
    /// loop flag.
    /// </summary>
    [System.Serializable]
    public struct ArcPathSerializer
    {
        public int instanceId;
        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        public float radius;
        public float angle;
        public bool isLoop;

        public static implicit operator ArcPathSerializer (ArcPath ap)
        {

            ArcPathSerializer instance = new ArcPathSerializer
            {
                instanceId = ap.gameObject.GetInstanceID(),
                position = ap.transform.position,
                rotation = ap.transform.rotation,
                radius = ap.radius,
                angle = ap.angle,
                isLoop = ap.isLoop
            };

            return instance;
        }

        public void SetValuesToArcPath (ArcPath target)
        {
            target.transform.position = new Vector3(position.x, position.y, -1f);
            target.transform.rotation = rotation;
            target.radius = radius;
            target.angle = angle;
            target.isLoop = isLoop;
        }
    }

    /// <summary>
    /// Keeps local transform values, because jump pads are restored as children of a platform,
    /// switch wall or glass, plus sprite draw size and box collider shape.
    /// </summary>
    [System.Serializable]
    public struct JumppadSerializer
    {
        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        public Vector2Serializer scale;

        public Vector2Serializer spriteSize;

        public Vector2Serializer colliderOffset;
        public Vector2Serializer colliderSize;

        /// <summary>
        /// obj needs a SpriteRenderer and a BoxCollider2D; if either is missing, reading its size
        /// throws NullReferenceException.
        /// </summary>
        public JumppadSerializer (GameObject obj)
        {
            var sr = obj.GetComponent<SpriteRenderer>();
            var col = obj.GetComponent<BoxCollider2D>();

            this.position = obj.transform.localPosition;
            this.rotation = obj.transform.localRotation;
            // localScale is cut to x and y; z comes back as 1.
            this.scale = obj.transform.localScale;
            this.spriteSize = sr.size;
            this.colliderOffset = col.offset;
            this.colliderSize = col.size;
        }

        public void SetValuesToGameObject (GameObject target)
        {
            var sr = target.GetComponent<SpriteRenderer>();
            var col = target.GetComponent<BoxCollider2D>();
            // z is fixed at -1 in the parent's space.
            target.transform.localPosition = new Vector3(position.x, position.y, -1f);
            target.transform.localRotation = rotation;
            target.transform.localScale = new Vector3(scale.x, scale.y, 1f);
            sr.size = spriteSize;
            col.offset = colliderOffset;
            col.size = colliderSize;
        }
    }

    /// <summary>
    /// Stores a platform's world transform, polygon collider points, mesh path and an optional
    /// child jump pad.
    /// </summary>
    [System.Serializable]
    public struct BasicPlatformSerializer
    {
        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        public Vector2Serializer scale;

        /// <summary>
        /// The constructor leaves this empty; SetValuesToGameObject loads a Mesh from Resources at
        /// this path and uses DefaultQuadMesh when that load gives null.
        /// </summary>
        public string meshFilePath;

        public Vector2Serializer[] colliderPoints;

        public JumppadSerializer? jumppad;

        private static Mesh _DefaultQuadMesh;
        public static Mesh DefaultQuadMesh
        {
            get
            {
                // Built on first use: a temporary Quad primitive is created, its shared mesh is
                // kept, and the GameObject is destroyed at once; destroying the GameObject does
                // not destroy the shared mesh.
                if (_DefaultQuadMesh == null)
                {
                    var tempQuad = GameObject.CreatePrimitive(PrimitiveType.Quad);
                    _DefaultQuadMesh = tempQuad.GetComponent<MeshFilter>().sharedMesh;
                    Object.DestroyImmediate(tempQuad);
                }
                return _DefaultQuadMesh;
            }
        }

        public BasicPlatformSerializer (GameObject obj)
        {
            this.position = obj.transform.position;
            this.rotation = obj.transform.rotation;
            this.scale = obj.transform.localScale;

            meshFilePath = string.Empty;

            // Points are copied one by one because the Vector2 to Vector2Serializer conversion
            // works on single values, not on whole arrays.
            Vector2[] polyColliderPoints = obj.GetComponent<PolygonCollider2D>().points;
            this.colliderPoints = new Vector2Serializer[polyColliderPoints.Length];
            for (int i = 0; i < polyColliderPoints.Length; i++)
            {
                colliderPoints[i] = polyColliderPoints[i];
            }
            // GetComponentInChildren also checks obj itself; only the first Jumppad found is
            // stored, and null means none, which SetValuesToGameObject checks before creating one.
            var jp = obj.GetComponentInChildren<Jumppad>();
            jumppad = (jp != null) ? new JumppadSerializer(jp.gameObject) : (JumppadSerializer?)null;

        }

        public void SetValuesToGameObject (GameObject target)
        {
            target.transform.position = new Vector3(position.x, position.y, -1f);
            target.transform.rotation = rotation;
            target.transform.localScale = new Vector3(scale.x, scale.y, 1f);

            target.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>(meshFilePath) ?? DefaultQuadMesh;
            var polyCol = target.GetComponent<PolygonCollider2D>();
            Vector2[] points = new Vector2[this.colliderPoints.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = colliderPoints[i];
            }
            // Assigning a new array is what updates the collider; the stored array is copied into
            // it element by element first.
            polyCol.points = points;
            if(this.jumppad != null)
            {
                // The jump pad is instantiated from the cached prefab as a child of target, so the
                // local values stored by JumppadSerializer place it relative to target.
                GameObject go = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.Jumppad), target.transform);
                this.jumppad.Value.SetValuesToGameObject(go);
            }
        }
    }

    /// <summary>
    /// Like BasicPlatformSerializer without the mesh path, plus the wall GameObject's instance ID,
    /// which SwitchSerializer.attachedWallIds refers to.
    /// </summary>
    [System.Serializable]
    public struct SwitchWallSerializer
    {
        public int instanceId;

        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        public Vector2Serializer scale;

        public Vector2Serializer[] colliderPoints;

        public JumppadSerializer? jumppad;

        public SwitchWallSerializer (GameObject obj)
        {
            this.instanceId = obj.GetInstanceID();
            this.position = obj.transform.position;
            this.rotation = obj.transform.rotation;
            this.scale = obj.transform.localScale;

            Vector2[] polyColliderPoints = obj.GetComponent<PolygonCollider2D>().points;
            this.colliderPoints = new Vector2Serializer[polyColliderPoints.Length];
            for (int i = 0; i < polyColliderPoints.Length; i++)
            {
                colliderPoints[i] = polyColliderPoints[i];
            }
            var jp = obj.GetComponentInChildren<Jumppad>();
            jumppad = (jp != null) ? new JumppadSerializer(jp.gameObject) : (JumppadSerializer?)null;

        }

        public void SetValuesToGameObject (GameObject target)
        {
            // instanceId is not written back, so target keeps its own ID; walls go at z -1.
            target.transform.position = new Vector3(position.x, position.y, -1f);
            target.transform.rotation = rotation;
            target.transform.localScale = new Vector3(scale.x, scale.y, 1f);
            var polyCol = target.GetComponent<PolygonCollider2D>();
            Vector2[] points = new Vector2[this.colliderPoints.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = colliderPoints[i];
            }
            polyCol.points = points;
            if (this.jumppad != null)
            {
                GameObject go = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.Jumppad), target.transform);
                this.jumppad.Value.SetValuesToGameObject(go);
            }
        }
    }

    /// <summary>
    /// Stores the glass transform, sprite draw size and an optional child jump pad; no collider
    /// data is kept.
    /// </summary>
    [System.Serializable]
    public struct GlassSerializer
    {

        public Vector2Serializer position;
        public QuaternionSerializer rotation;
        public Vector2Serializer scale;

        public Vector2Serializer spriteSize;

        public JumppadSerializer? jumppad;

        public GlassSerializer (GameObject obj)
        {
            this.position = obj.transform.position;
            this.rotation = obj.transform.rotation;
            this.scale = obj.transform.localScale;

            var sr = obj.GetComponent<SpriteRenderer>();
            this.spriteSize = sr.size;

            var jp = obj.GetComponentInChildren<Jumppad>();
            jumppad = (jp != null) ? new JumppadSerializer(jp.gameObject) : (JumppadSerializer?)null;
        }

        public void SetValuesToGameObject (GameObject target)
        {
            target.transform.position = new Vector3(position.x, position.y, -1f);
            target.transform.rotation = rotation;
            target.transform.localScale = new Vector3(scale.x, scale.y, 1f);

            var sr = target.GetComponent<SpriteRenderer>();
            sr.size = spriteSize;

            if (this.jumppad != null)
            {
                GameObject go = GameObject.Instantiate(ResourcesCacher.GetResource(PrefabType.Jumppad), target.transform);
                this.jumppad.Value.SetValuesToGameObject(go);
            }
        }

    }

    /// <summary>
    /// Stores a switch's position, color id and the instance IDs of the walls it is attached to.
    /// </summary>
    [System.Serializable]
    public struct SwitchSerializer
    {
        public Vector2Serializer position;
        public int colorId;
        public int[] attachedWallIds;

        /// <summary>
        /// s.attachedWalls must not be null; each entry's GameObject instance ID goes into
        /// attachedWallIds at the same index, and an empty array gives an empty list.
        /// </summary>
        public static implicit operator SwitchSerializer (Switch s)
        {
            var instance = new SwitchSerializer
            {
                position = s.transform.position,
                colorId = s.colorId,
                attachedWallIds = new int[s.attachedWalls.Length]
            };

            for (int i = 0; i < instance.attachedWallIds.Length; i++)
            {
                instance.attachedWallIds[i] = s.attachedWalls[i].gameObject.GetInstanceID();
            }

            return instance;
        }

        /// <summary>
        /// attachedWalls is passed in already resolved from attachedWallIds; switches go at z -3.
        /// </summary>
        public void SetValuesToSwitch (Switch target, PolygonCollider2D[] attachedWalls)
        {
            target.transform.position = new Vector3(position.x, position.y, -3f);
            target.colorId = colorId;
            target.attachedWalls = attachedWalls;
        }
    }
}
