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
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = -100f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(s), transform.forward); }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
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
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get { return mMaterial ?? (mMaterial = new Material { name = name }); } set { mMaterial = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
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
        public float startLifetime { get; set; } = 1f;
        public bool isPlaying { get { return startedAt >= 0f && (loop || Time.time - startedAt < duration + startLifetime); } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { startedAt = Time.time; }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return isPlaying; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor { get; set; } }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; normal = other.normal; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
}
