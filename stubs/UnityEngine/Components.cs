// A stand-in for the Unity engine, not the engine: physics, animation, sound and meshes. Each keeps
// what is set so a host can show it; nothing renders or plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public class Collider : Component { }

    // An upright capsule of its radius, height and centre.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal bool Hit(Vector3 o, Vector3 d, out float distance)
        {
            Vector3 c = transform.position + center;
            float half = Math.Max(height / 2 - radius, 0);
            Vector3 top = c + new Vector3(0, half, 0), bottom = c - new Vector3(0, half, 0);
            distance = float.MaxValue;
            float py = Math.Clamp(o.y, bottom.y, top.y);
            if ((o - new Vector3(c.x, py, c.z)).magnitude <= radius) return false; // a ray that starts inside does not hit
            // the side
            float a = d.x * d.x + d.z * d.z, bx = o.x - c.x, bz = o.z - c.z;
            if (a > 1e-9f)
            {
                float t = Smallest(a, 2 * (bx * d.x + bz * d.z), bx * bx + bz * bz - radius * radius);
                float y = o.y + t * d.y;
                if (t >= 0 && y >= bottom.y && y <= top.y) distance = t;
            }
            // the two ends
            foreach (var s in new[] { top, bottom })
            {
                Vector3 m = o - s;
                float t = Smallest(1, 2 * (m.x * d.x + m.y * d.y + m.z * d.z), m.x * m.x + m.y * m.y + m.z * m.z - radius * radius);
                if (t >= 0 && t < distance) distance = t;
            }
            return distance < float.MaxValue;
        }

        static float Smallest(float a, float b, float c)
        {
            float disc = b * b - 4 * a * c;
            return disc < 0 ? -1 : (-b - (float)Math.Sqrt(disc)) / (2 * a);
        }
    }

    public static class Physics
    {
        // The nearest active collider along the ray within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Only CapsuleColliders are tested, with no layer mask or trigger setting, where
            // Unity's Physics.Raycast tests every collider type.
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction.Normalize();
            foreach (var go in Engine.AllObjects())
                if (go.activeInHierarchy && go.GetComponent<CapsuleCollider>() is CapsuleCollider col
                    && col.Hit(origin, direction, out float t) && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = go.transform, distance = t };
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
        /// <summary>
        /// Moves the object at once, where Unity's Rigidbody.MovePosition applies the move in the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
    }

    public class Animator : Behaviour
    {
        // Bools, floats, and triggers (as true), by name.
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public bool played;
        public void Play() => played = true;
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new Shader, where Unity's Shader.Find gives null for a name it does not
        /// know.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Component
    {
        public bool useWorldSpace = true;
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[0];
        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}
