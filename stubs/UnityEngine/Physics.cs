// Stands in for the Unity engine: box colliders, the character controller and the physics queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of the given size centred on its object.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal static IEnumerable<Collider> All() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Collider>());
        internal bool Overlaps(Collider other, int axis) => Math.Abs(transform.position[axis] - other.transform.position[axis]) < (size[axis] + other.size[axis]) / 2;
        internal bool Overlaps(Collider other) => Overlaps(other, 0) && Overlaps(other, 1) && Overlaps(other, 2);
        internal float Edge(int axis, float side) => transform.position[axis] + side * size[axis] / 2;

        // How far along the ray it enters the box; NaN when it misses or starts inside.
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float a = (Edge(axis, -1) - origin[axis]) / direction[axis], b = (Edge(axis, 1) - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near > 0 && near <= far ? near : float.NaN;
        }
    }

    /// <summary>
    /// A plain box collider.
    /// </summary>
    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// A box that moves as told, but stands on the first solid box below it; isGrounded tells
    /// whether the last Move stopped on one.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            float fall = motion.y;
            if (motion.y < 0)
            {
                float bottom = Edge(1, -1);
                foreach (Collider c in All())
                {
                    if (c != this && !c.isTrigger && Overlaps(c, 0) && Overlaps(c, 2) && c.Edge(1, 1) <= bottom + 0.001f)
                    {
                        motion.y = Math.Max(motion.y, c.Edge(1, 1) - bottom);
                    }
                }
            }
            isGrounded = motion.y > fall;
            transform.position += motion;
        }

        public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
    }

    /// <summary>
    /// Queries over the active colliders of the scene.
    /// </summary>
    public static class Physics
    {
        // The colliders on a layer in the mask whose box comes within radius of the position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Collider.All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(position, Closest(c, position)) <= radius).ToArray();

        static Vector3 Closest(Collider box, Vector3 point)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                point[axis] = Math.Clamp(point[axis], box.Edge(axis, -1), box.Edge(axis, 1));
            }
            return point;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        // The nearest box ahead of the origin within the distance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Collider.All())
            {
                float distance = c.Entry(origin, direction);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }
}
