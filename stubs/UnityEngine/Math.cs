// Stand-in for Unity's engine (not Unity itself): vectors, rotations and Mathf, handing the math on
// to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        N.Vector2 V => new N.Vector2(x, y);
        static Vector2 Of(N.Vector2 v) => new Vector2(v.X, v.Y);

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        /// <summary>
        /// Only an exactly zero vector gives zero here; Unity also returns zero for vectors too
        /// short to normalize.
        /// </summary>
        public Vector2 normalized => this == zero ? zero : Of(N.Vector2.Normalize(V));

        public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(a.V, b.V);

        /// <summary>Steps at most maxDistanceDelta toward target without passing it; a negative
        /// step moves away.</summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            N.Vector2 toTarget = target.V - current.V;
            float distance = toTarget.Length();
            if (distance == 0 || (maxDistanceDelta >= 0 && distance <= maxDistanceDelta))
                return target;
            return Of(current.V + toTarget / distance * maxDistanceDelta);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        /// <summary>
        /// Exact comparison, unlike Unity, where == counts vectors within a tiny distance of each
        /// other as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && this == v;
        public override int GetHashCode() => V.GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal N.Vector3 V => new N.Vector3(x, y, z);
        internal static Vector3 Of(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => Of(a.V + b.V);
        public static Vector3 operator -(Vector3 a, Vector3 b) => Of(a.V - b.V);
        public static Vector3 operator *(Vector3 v, float f) => Of(v.V * f);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        N.Quaternion Q => new N.Quaternion(x, y, z, w);
        static Quaternion Of(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

        public static Quaternion identity => Of(N.Quaternion.Identity);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            Of(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.V), angle * Mathf.Deg2Rad));

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            Of(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Of(N.Quaternion.Slerp(a.Q, b.Q, Mathf.Clamp(t, 0, 1)));

        /// <summary>The rotation whose z axis points along forward and whose y axis leans toward
        /// upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N.Vector3 z = N.Vector3.Normalize(forward.V);
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(upwards.V, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return Of(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        /// <summary>Turns from toward to by at most maxDegreesDelta.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(Math.Min(Math.Abs(N.Quaternion.Dot(from.Q, to.Q)), 1)) * Mathf.Rad2Deg;
            return angle == 0 ? to : Of(N.Quaternion.Slerp(from.Q, to.Q, Math.Min(1, maxDegreesDelta / angle)));
        }

        internal static Quaternion Inverse(Quaternion q) => Of(N.Quaternion.Inverse(q.Q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.Q * b.Q);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.Of(N.Vector3.Transform(v.V, q.Q));
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        internal const float Deg2Rad = MathF.PI / 180;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
