// Stands in for the Unity engine: vectors, rays and the little maths the scripts use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A point on the screen or a stick's position.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);

        public static Vector2 ClampMagnitude(Vector2 v, float maxLength)
        {
            float length = (float)Math.Sqrt(v.x * v.x + v.y * v.y);
            return length > maxLength ? v / (length / maxLength) : v;
        }
    }

    /// <summary>
    /// A point or direction in the world; y is up, z is forward.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);
        public static readonly Vector3 down = new Vector3(0, -1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int axis]
        {
            get { return axis == 0 ? x : axis == 1 ? y : z; }
            set
            {
                if (axis == 0) x = value;
                else if (axis == 1) y = value;
                else z = value;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    /// <summary>
    /// Float helpers.
    /// </summary>
    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// A half-line from origin along a unit direction.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>
    /// What a raycast hit.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }
}
