// A stand-in for the Unity engine, not Unity: its vectors and colours, with Unity's math (Lerp clamps t to 0..1).
namespace UnityEngine
{
    ///<summary>
    /// A 2D vector; it converts to and from Vector3 as in Unity
    ///</summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_fX, float a_fY)
        {
            x = a_fX;
            y = a_fY;
        }

        public static Vector2 zero { get { return new Vector2(0.0f, 0.0f); } }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { return magnitude > 1E-05f ? this * (1.0f / magnitude) : zero; } }

        public static float Distance(Vector2 a_v2A, Vector2 a_v2B)
        {
            return new Vector2(a_v2A.x - a_v2B.x, a_v2A.y - a_v2B.y).magnitude;
        }

        public static Vector2 Lerp(Vector2 a_v2From, Vector2 a_v2To, float a_fT)
        {
            float fT = System.Math.Clamp(a_fT, 0.0f, 1.0f);
            return new Vector2(a_v2From.x + (a_v2To.x - a_v2From.x) * fT, a_v2From.y + (a_v2To.y - a_v2From.y) * fT);
        }

        public static Vector2 operator *(Vector2 a_v2, float a_fScale) { return new Vector2(a_v2.x * a_fScale, a_v2.y * a_fScale); }
        public static implicit operator Vector3(Vector2 a_v2) { return new Vector3(a_v2.x, a_v2.y, 0.0f); }
        public static implicit operator Vector2(Vector3 a_v3) { return new Vector2(a_v3.x, a_v3.y); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    ///<summary>
    /// A 3D vector
    ///</summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_fX, float a_fY) : this(a_fX, a_fY, 0.0f)
        {
        }

        public Vector3(float a_fX, float a_fY, float a_fZ)
        {
            x = a_fX;
            y = a_fY;
            z = a_fZ;
        }

        public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }

        public static Vector3 Lerp(Vector3 a_v3From, Vector3 a_v3To, float a_fT)
        {
            float fT = System.Math.Clamp(a_fT, 0.0f, 1.0f);
            return a_v3From + (a_v3To - a_v3From) * fT;
        }

        public static Vector3 operator +(Vector3 a_v3A, Vector3 a_v3B) { return new Vector3(a_v3A.x + a_v3B.x, a_v3A.y + a_v3B.y, a_v3A.z + a_v3B.z); }
        public static Vector3 operator -(Vector3 a_v3A, Vector3 a_v3B) { return new Vector3(a_v3A.x - a_v3B.x, a_v3A.y - a_v3B.y, a_v3A.z - a_v3B.z); }
        public static Vector3 operator *(Vector3 a_v3, float a_fScale) { return new Vector3(a_v3.x * a_fScale, a_v3.y * a_fScale, a_v3.z * a_fScale); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    ///<summary>
    /// A rotation; the stand-in carries it and computes nothing with it
    ///</summary>
    public struct Quaternion
    {
        /// <summary>
        /// The stub's Quaternion holds no components, so identity is just an empty value; in Unity,
        /// identity is the quaternion (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    ///<summary>
    /// A colour with its transparency
    ///</summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float a_fR, float a_fG, float a_fB, float a_fA)
        {
            r = a_fR;
            g = a_fG;
            b = a_fB;
            a = a_fA;
        }

        public static Color black { get { return new Color(0.0f, 0.0f, 0.0f, 1.0f); } }
        public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }
}
