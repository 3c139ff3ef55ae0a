// Stand-in for Unity's rendering module: renderers, materials, shaders, meshes, cameras, lights,
// render settings and particles. Nothing is drawn; the objects hold what the scripts set.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }

    public enum BlendMode
    {
        Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5,
        OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10
    }

    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

        // One Shader object per name, so that scripts may compare shaders found by name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            // Any name gets a shader here, even a name that no shader has; Unity's Shader.Find
            // returns null when the shader is not found.
            if (!byName.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                byName[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> keywords = new HashSet<string>();
        private int queue = -1;

        public Material() : this(Shader.Find("Standard")) { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            shader = source.shader;
            name = source.name;
            queue = source.queue;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            keywords = new HashSet<string>(source.keywords);
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        // -1 means "the shader's queue" (Geometry, 2000) as in Unity.
        public int renderQueue { get { return queue == -1 ? 2000 : queue; } set { queue = value; } }

        public string[] shaderKeywords { get { return new List<string>(keywords).ToArray(); } }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : default(Color); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
        public void SetInt(string name, int value) { floats[name] = value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }

        public bool HasProperty(string name)
        {
            // True only for properties set on this material ("_Color" from the constructors that
            // take no source), whereas Unity answers from the properties the material's shader
            // declares.
            return colors.ContainsKey(name) || floats.ContainsKey(name) || textures.ContainsKey(name);
        }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public class Renderer : Component
    {
        // Materials this renderer made its own (instances), kept outside the fields so that a
        // cloned renderer shares the original's materials until it asks for its own, as in Unity.
        private static readonly ConditionalWeakTable<Renderer, HashSet<Material>> owned = new ConditionalWeakTable<Renderer, HashSet<Material>>();

        private Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        // Nothing is drawn, so no renderer is seen by a camera.
        public bool isVisible { get { return false; } }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                Material[] copy = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
                copy[0] = value;
                shared = copy;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                if (shared.Length == 0) shared = new Material[1];
                MakeOwn(0);
                return shared[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null) Owned().Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) MakeOwn(i);
                return (Material[])shared.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in shared) if (m != null) Owned().Add(m);
            }
        }

        public Bounds bounds
        {
            get
            {
                Mesh mesh = LocalMesh();
                // A LineRenderer, or a renderer without a MeshFilter mesh, gets a zero-size box at
                // its position here, whereas Unity's LineRenderer bounds cover its points.
                if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Vector3 lo = local.min, hi = local.max;
                Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z);
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }

        protected virtual Mesh LocalMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }

        private HashSet<Material> Owned()
        {
            return owned.GetValue(this, r => new HashSet<Material>());
        }

        private void MakeOwn(int index)
        {
            HashSet<Material> mine = Owned();
            Material m = shared[index];
            if (m != null && mine.Contains(m)) return;
            Material instance = m != null ? new Material(m) : new Material(Shader.Find("Standard"));
            instance.name = (m != null ? m.name : "Default-Material") + " (Instance)";
            Material[] copy = (Material[])shared.Clone();
            copy[index] = instance;
            shared = copy;
            mine.Add(instance);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        protected override Mesh LocalMesh() { return sharedMesh; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return points.Length; }
            set
            {
                Vector3[] copy = new Vector3[Math.Max(0, value)];
                Array.Copy(points, copy, Math.Min(points.Length, copy.Length));
                points = copy;
            }
        }

        [Obsolete("Use positionCount instead.")]
        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds");
            Vector3[] copy = (Vector3[])points.Clone();
            copy[index] = position;
            points = copy;
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= points.Length) throw new IndexOutOfRangeException("LineRenderer.GetPosition index out of bounds");
            return points[index];
        }

        // As in Unity: sets the first positionCount points from the array (no resize).
        public void SetPositions(Vector3[] positions)
        {
            Vector3[] copy = (Vector3[])points.Clone();
            Array.Copy(positions, copy, Math.Min(positions.Length, copy.Length));
            points = copy;
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, points.Length);
            Array.Copy(points, positions, n);
            return n;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private int[] m_triangles = new int[0];

        public Mesh() { name = ""; }

        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        /// <summary>
        /// Unity recalculates the bounds when triangles are assigned; here the bounds change only
        /// through RecalculateBounds, Clear, CombineMeshes or the bounds setter.
        /// </summary>
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = value == null ? new int[0] : (int[])value.Clone(); } }
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int vertexCount { get { return m_vertices.Length; } }
        public int subMeshCount { get; set; } = 1;
        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_triangles = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            subMeshCount = 1;
            bounds = default(Bounds);
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = default(Bounds); return; }
            Bounds b = new Bounds(m_vertices[0], Vector3.zero);
            for (int i = 1; i < m_vertices.Length; i++) b.Encapsulate(m_vertices[i]);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_vertices.Length];
            for (int i = 0; i + 2 < m_triangles.Length; i += 3)
            {
                int a = m_triangles[i], b = m_triangles[i + 1], c = m_triangles[i + 2];
                Vector3 face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        // Concatenates the meshes' vertices and triangles (moved by each instance's matrix when
        // useMatrices), one sub-mesh per instance unless mergeSubMeshes; a null mesh is logged and skipped.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            int count = 0;
            for (int k = 0; k < combine.Length; k++)
            {
                CombineInstance ci = combine[k];
                if (ci.mesh == null) { Debug.LogError("Combine mesh instance " + k + " is null."); continue; }
                int offset = verts.Count;
                Vector3[] v = ci.mesh.m_vertices;
                Vector3[] nn = ci.mesh.normals ?? new Vector3[0];
                Vector2[] u = ci.mesh.uv ?? new Vector2[0];
                for (int i = 0; i < v.Length; i++)
                {
                    verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v[i]) : v[i]);
                    if (nn.Length == v.Length) norms.Add(useMatrices ? ci.transform.MultiplyVector(nn[i]).normalized : nn[i]);
                    if (u.Length == v.Length) uvs.Add(u[i]);
                }
                // Every triangle of the mesh is taken and subMeshIndex is ignored, whereas Unity
                // takes only the triangles of the sub-mesh that the instance names.
                foreach (int t in ci.mesh.m_triangles) tris.Add(t + offset);
                count++;
            }
            m_vertices = verts.ToArray();
            m_triangles = tris.ToArray();
            normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
            uv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
            subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, count);
            RecalculateBounds();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh();
                // The shared mesh itself is returned, so edits reach every filter that shares it;
                // Unity duplicates a shared mesh on first access to this property.
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Camera : Behaviour
    {
        // The first enabled Camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    if (go == null || !go.activeInHierarchy) continue;
                    foreach (Camera cam in go.GetComponents<Camera>())
                        if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        private float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = local.z;
            if (z == 0f) return new Vector3(0.5f, 0.5f, 0f);
            float t = TanHalfFov;
            return new Vector3(0.5f + local.x / (2f * t * aspect * z), 0.5f + local.y / (2f * t * z), z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float t = TanHalfFov;
            Vector3 dirLocal = new Vector3((position.x - 0.5f) * 2f * t * aspect, (position.y - 0.5f) * 2f * t, 1f);
            Vector3 dir = transform.rotation * dirLocal;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Screen.width > 0 ? Screen.width : 1f, h = Screen.height > 0 ? Screen.height : 1f;
            return ViewportPointToRay(new Vector3(position.x / w, position.y / h, position.z));
        }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; } = LightShadows.None;
    }

    public static class RenderSettings
    {
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static Color ambientLight { get { return ambientSkyColor; } set { ambientSkyColor = value; } }
        public static Material skybox { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.grey;
        public static float fogDensity { get; set; } = 0.01f;
    }

    // Static batching only changes how meshes are drawn: nothing to do without a renderer.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Starts stopped; a Unity particle system with the default Play On Awake setting starts
        /// playing when its object wakes.
        /// </summary>
        private bool playing;
        private float rate = 10f;

        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }

        [Obsolete("emissionRate property is deprecated. Use emission.rateOverTime instead.")]
        public float emissionRate { get { return rate; } set { rate = value; } }

        public void Play() { playing = true; }
        /// <summary>
        /// withChildren is ignored and child particle systems are neither started nor stopped,
        /// unlike Unity, which does both when it is true.
        /// </summary>
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
    }
}
