// Stand-in for Unity 4's scene parts that the soldier uses: vectors, quaternions, sphere colliders
// and raycasts, a NavMeshAgent that walks straight to its destination, and clip-state animation.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 up = new Vector3(0, 1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        /// <summary>
        /// Unity gives a zero vector when the magnitude is near zero; here a zero vector divides by
        /// zero and gives NaN parts.
        /// </summary>
        public Vector3 normalized { get { return this * (1 / magnitude); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
        {
            return inDirection - inNormal * (2 * Dot(inNormal, inDirection));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            Vector3 u = Vector3.Cross(f, r);
            Quaternion q = new Quaternion();
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = 0.5f / (float)Math.Sqrt(trace + 1);
                q.w = 0.25f / s;
                q.x = (u.z - f.y) * s;
                q.y = (f.x - r.z) * s;
                q.z = (r.y - u.x) * s;
            }
            else if (r.x > u.y && r.x > f.z)
            {
                s = 2 * (float)Math.Sqrt(1 + r.x - u.y - f.z);
                q.w = (u.z - f.y) / s;
                q.x = 0.25f * s;
                q.y = (u.x + r.y) / s;
                q.z = (f.x + r.z) / s;
            }
            else if (u.y > f.z)
            {
                s = 2 * (float)Math.Sqrt(1 + u.y - r.x - f.z);
                q.w = (f.x - r.z) / s;
                q.x = (u.x + r.y) / s;
                q.y = 0.25f * s;
                q.z = (f.y + u.z) / s;
            }
            else
            {
                s = 2 * (float)Math.Sqrt(1 + f.z - r.x - u.y);
                q.w = (r.y - u.x) / s;
                q.x = (f.x + r.z) / s;
                q.y = (f.y + u.z) / s;
                q.z = 0.25f * s;
            }
            return q;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color red = new Color { r = 1, a = 1 };
    }

    /// <summary>
    /// Unity's base Collider has no radius, and its shape comes from subclasses such as
    /// SphereCollider; here every Collider is a sphere of this radius, and that sphere is all
    /// Raycast tests.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider c in Engine.Live<Collider>())
            {
                Vector3 m = origin - c.transform.position;
                float b = Vector3.Dot(m, d), disc = b * b - Vector3.Dot(m, m) + c.radius * c.radius;
                float t = -b - (float)Math.Sqrt(disc);
                if (disc >= 0 && t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.point = origin + d * t;
                    hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        private bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                Engine.Log("Error: SetDestination called on an agent that is not active");
                return false;
            }
            destination = target;
            return hasPath = true;
        }

        /// <summary>
        /// Unity's agent plans a path over the baked NavMesh and accelerates and brakes; this one
        /// moves straight at speed × deltaTime each frame, e.g. 2 × 0.1 = 0.2 units, and snaps onto
        /// the destination when closer than that.
        /// </summary>
        internal void Move()
        {
            if (enabled && hasPath)
            {
                Vector3 way = destination - transform.position;
                float length = speed * Time.deltaTime;
                transform.position = way.magnitude <= length ? destination : transform.position + way * (length / way.magnitude);
            }
        }
    }

    public enum WrapMode
    {
        Default,
        Once,
        Loop
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// A settable field here; in Unity it is read-only and comes from the clip's data.
        /// </summary>
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float length, time;
        public WrapMode wrapMode;
        public int layer;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                states.TryGetValue(name, out state);
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public bool IsPlaying(string name)
        {
            return this[name] != null && this[name].playing;
        }

        public void Stop(string name)
        {
            if (this[name] != null)
            {
                this[name].playing = false;
            }
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            foreach (AnimationState other in states.Values)
            {
                other.playing &= other == state || other.layer != state.layer;
            }
            if (!state.playing)
            {
                state.playing = true;
                state.time = 0;
            }
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the clip starts at once through Play, whereas Unity blends
        /// over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        internal void Tick()
        {
            foreach (AnimationState state in states.Values)
            {
                state.time += Time.deltaTime;
                state.playing &= state.wrapMode != WrapMode.Once || state.time < state.length;
            }
        }
    }
}
