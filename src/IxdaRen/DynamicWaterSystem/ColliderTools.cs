using UnityEngine;
namespace IxdaRen.DynamicWaterSystem {
    public static class ColliderTools {
        public static bool IsPointInsideCollider(Collider collider, Vector3 point) {
            // Terrain is tested first, then concave meshes, and every other collider falls through
            // to the convex test.
            if (collider is TerrainCollider) {
                // Cast a ray from point towards "up" (above) to infinity
                RaycastHit hit;
                // A point counts as under the terrain when an upward ray hits it within the bounds
                // height.
                bool didHit = collider.Raycast(new Ray(point, Vector3.up), out hit, collider.bounds.size.y);

                // Ray's origin is not inside the collider if no hit occured
                if (!didHit) {
                    return false;
                }
            } else if (collider is MeshCollider && !((MeshCollider) collider).convex) {
                // Point is inside mesh collider only if it is "inside" the mesh from all the six sides (top, bottom, left right, forward, back)
                // to infinity
                // The "check every side if it is intersecting" way seems to produce more correct results than the "cast a ray towards bounds center" way
                // Checking all six directions "hits" more triangles
                if (!IsPointInsideMeshCollider(collider, point)) {
                    return false;
                }
            } else {
                // Cast a ray towards collider's bounds center and check if it hits the collider
                // This works for colliders of all convex shapes, but not for concave
                Vector3 toCenter = collider.bounds.center - point;
                float toCenterMagnitude = toCenter.magnitude;

                // Points within 0.01 of the center count as inside with no cast, which also avoids
                // normalizing a near-zero vector.
                if (toCenterMagnitude > 0.01f) {
                    RaycastHit hit;
                    bool didHit = collider.Raycast(new Ray(point, toCenter.normalized), out hit, toCenterMagnitude);

                    // Ray's origin is not inside the collider if hit occured
                    if (didHit) {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsPointInsideMeshCollider(Collider collider, Vector3 point) {
            Vector3[] directions = new[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back };

            foreach (Vector3 direction in directions) {
                RaycastHit hit;
                // Each ray starts 1000 units back and ends at the point, so it must cross a face
                // first. Surfaces farther than 1000 units away are missed.
                bool didHit = collider.Raycast(new Ray(point - (direction * 1000f), direction), out hit, 1000f);

                if (!didHit) {
                    return false;
                }
            }

            return true;
        }

        public static bool IsPointAtColliderEdge(Collider collider, Vector3 point, float tolerance) {
            // The tolerance is scaled, so 1.0 becomes 0.71.
            tolerance = tolerance * 0.71f;

            RaycastHit hit;
            Vector3 pointToCenterDirection = (collider.bounds.center - point);
            Vector3 pointToCenterDirectionNormalized = pointToCenterDirection.normalized;

            // The ray starts tolerance beyond the point, away from the center, and runs tolerance
            // toward it. It only hits a surface within that distance on the outer side. A point at
            // the exact center has no direction and is never at an edge.
            bool isPointAtEdge = pointToCenterDirection != Vector3.zero
                                && collider.Raycast(new Ray(point - (pointToCenterDirectionNormalized * tolerance), pointToCenterDirectionNormalized), out hit, tolerance);

            return isPointAtEdge;
        }
    }
}
