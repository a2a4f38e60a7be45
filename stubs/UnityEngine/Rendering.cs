// Stand-in for Unity's cameras, renderers, particles and IMGUI types: they hold their values and draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var cams = allCameras;
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = -100f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Vector3 WorldToScreenPoint(Vector3 w) { var v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(s), transform.forward); }
        public Ray ViewportPointToRay(Vector3 v) { return new Ray(ViewportToWorldPoint(v), transform.forward); }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public float GetDistanceToPoint(Vector3 p) { return Vector3.Dot(normal, p) + distance; }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of an orthographic camera's view box, normals pointing inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var min = camera.ViewportToWorldPoint(new Vector3(0, 0, camera.nearClipPlane));
            var max = camera.ViewportToWorldPoint(new Vector3(1, 1, camera.farClipPlane));
            return new[]
            {
                new Plane(Vector3.right, min), new Plane(Vector3.left, max), new Plane(Vector3.up, min),
                new Plane(Vector3.down, max), new Plane(Vector3.forward, min), new Plane(Vector3.back, max)
            };
        }
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var p in planes)
            {
                var n = p.normal;
                var far = new Vector3(n.x >= 0 ? bounds.max.x : bounds.min.x, n.y >= 0 ? bounds.max.y : bounds.min.y, n.z >= 0 ? bounds.max.z : bounds.min.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    public class Renderer : Component
    {
        MaterialPropertyBlock block;
        Material mMaterial;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Material material { get { return mMaterial ?? (mMaterial = new Material { name = name }); } set { mMaterial = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (block != null) foreach (var kv in block.Snapshot()) dest.Set(kv.Key, kv.Value);
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time { get; set; } public void Clear() { } }
    public class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get; set; } }
    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public override Bounds bounds
        {
            get
            {
                var size = sprite == null ? Vector3.zero : sprite.bounds.size;
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class ParticleSystem : Component
    {
        float startedAt = -1f;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startLifetime { get; set; } = 1f;
        public float playbackSpeed { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get { return startedAt >= 0f && (loop || Time.time - startedAt < duration + startLifetime); } }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { startedAt = Time.time; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { startedAt = -1f; }
        public void Pause() { }
        public void Clear() { }
        public void Simulate(float t) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return isPlaying; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class GUIStyleState { public Color textColor { get; set; } public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; normal = other.normal; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
    }
}
