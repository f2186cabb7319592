// Stand-in for the game engine (not the engine): rays, colliders as axis-aligned boxes (the
// transform's position and world scale), an orthographic camera and 2D polygons.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;
    }

    public class Collider : Component
    {
        public Bounds bounds
        {
            get
            {
                // Rotation is ignored, so a turned object keeps the box of its unrotated scale,
                // unlike Unity's bounds, which enclose the rotated collider shape.
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        // Hits the box only from outside it.
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Bounds b = bounds;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0 || near > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near };
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        /// <summary>
        /// Read nowhere in this stub, so a MeshCollider tests the same box either way; in Unity it
        /// makes the collider use a convex hull of the mesh.
        /// </summary>
        public bool convex;
    }

    // The flat top face of its box, hit from either side.
    public class TerrainCollider : Collider
    {
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Bounds b = bounds;
            if (Math.Abs(ray.direction.y) < 1e-9f) return false;
            float t = (b.max.y - ray.origin.y) / ray.direction.y;
            Vector3 p = ray.origin + ray.direction * t;
            if (t < 0 || t > maxDistance || p.x < b.min.x || p.x > b.max.x || p.z < b.min.z || p.z > b.max.z) return false;
            hitInfo = new RaycastHit { point = p, distance = t };
            return true;
        }
    }

    public static class Physics
    {
        // The nearest active collider on the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            bool found = false;
            // Every collider on an active object takes part, with no layer mask, whereas Unity's
            // default Physics.Raycast skips the Ignore Raycast layer.
            foreach (Collider c in Host.Walk().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()))
                if (c.Raycast(ray, out RaycastHit hit, float.PositiveInfinity) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            return found;
        }
    }

    // Orthographic: orthographicSize is half the view's height in world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Host.Walk().Where(go => go.activeInHierarchy && go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var local = new Vector3((pos.x / Screen.width * 2 - 1) * w, (pos.y / Screen.height * 2 - 1) * h, 0);
            Quaternion rot = transform.rotation;
            // The ray starts in the camera's own plane, whereas Unity's ScreenPointToRay starts it
            // on the near clip plane.
            return new Ray(transform.position + rot * local, rot * Vector3.forward);
        }
    }

    public static class RectTransformUtility
    {
        // Where the screen ray (straight into the screen with no camera) meets the rect's plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Ray ray = cam == null ? new Ray(screenPoint, Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.rotation * Vector3.forward;
            float along = Vector3.Dot(normal, ray.direction);
            worldPoint = Vector3.zero;
            if (Math.Abs(along) < 1e-6f) return false;
            worldPoint = ray.origin + ray.direction * (Vector3.Dot(normal, rect.position - ray.origin) / along);
            return true;
        }
    }

    public class Collider2D : Component { }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        // Points are local to the transform; the test is in world space.
        public bool OverlapPoint(Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = transform.TransformPoint(points[i]), b = transform.TransformPoint(points[j]);
                if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }
}
