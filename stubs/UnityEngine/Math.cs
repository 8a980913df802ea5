// Stands in for the Unity engine: its vector and rotation maths, as far as src/ calls them.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    /// A rotation; Euler angles turn about Z, then X, then Y, which is the order in which
    /// System.Numerics composes yaw (Y), pitch (X) and roll (Z).
    /// </summary>
    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        Quaternion(System.Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q));

        /// <summary>The Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                double x = q.X, y = q.Y, z = q.Z, w = q.W;
                return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                    Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Degrees(double radians)
        {
            float degrees = (float)((radians * 180 / Math.PI + 360) % 360);
            return degrees >= 360 ? 0 : degrees;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }
}
