// Stand-in for the Unity engine (not Unity itself): vectors and rotations, handing the arithmetic
// on to System.Numerics.
using System;
using System.Globalization;
using Numerics = System.Numerics;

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

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a, b);

        public static implicit operator Numerics.Vector3(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);

        public static implicit operator Vector3(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => "(" + Show(x) + ", " + Show(y) + ", " + Show(z) + ")";

        // Rounded before printing, so a tiny negative prints as 0 and not -0.
        static string Show(float f) => ((float)Math.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }

    public struct Quaternion
    {
        Numerics.Quaternion q;

        Quaternion(Numerics.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        // Unity's order: about z, then x, then y; which is yaw-pitch-roll with y as yaw.
        public static Quaternion Euler(Vector3 e) => new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg));

        public static Quaternion Inverse(Quaternion r) => new Quaternion(Numerics.Quaternion.Inverse(r.q));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, t));

        // From the rotation between the two, by atan2, which stays exact near zero where acos of a
        // rounded dot product does not: rotations equal up to rounding give (near) 0.
        public static float Angle(Quaternion a, Quaternion b)
        {
            Numerics.Quaternion d = Numerics.Quaternion.Conjugate(a.q) * b.q;
            double v = Math.Sqrt((double)d.X * d.X + (double)d.Y * d.Y + (double)d.Z * d.Z);
            return (float)(2.0 * Math.Atan2(v, Math.Abs((double)d.W)) / Deg);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion r, Vector3 v) => Numerics.Vector3.Transform(v, r.q);

        // Euler angles (z, then x, then y) read back from the rotation matrix, each in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                Numerics.Quaternion n = Numerics.Quaternion.Normalize(q);
                double x = n.X, y = n.Y, z = n.Z, w = n.W;
                double sinX = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
                double ex = Math.Asin(sinX), ey, ez;
                if (Math.Abs(sinX) > 0.999999)
                {
                    // Straight up or down: z and y turn about the same axis, so z is taken as 0.
                    ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                    ez = 0.0;
                }
                else
                {
                    ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                    ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }

        const float Deg = (float)(Math.PI / 180.0);

        static float Wrap(double radians)
        {
            float degrees = (float)(radians * 180.0 / Math.PI);
            degrees = degrees < 0f ? degrees + 360f : degrees;
            return degrees >= 360f ? degrees - 360f : degrees;
        }
    }
}
