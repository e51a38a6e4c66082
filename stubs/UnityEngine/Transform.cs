// Stand-in for Unity's Transform, RectTransform and math types. The app is flat (2D), so a rotation is kept
// as Euler angles and a parent's turn is applied about z, as the engine does for these scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.Find(t => t.name == n);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, eul = eulerAngles;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; eulerAngles = eul; }
        }

        public Vector3 localEulerAngles { get => euler; set => euler = new Vector3(Deg(value.x), Deg(value.y), Deg(value.z)); }
        public Quaternion localRotation { get => Quaternion.Euler(euler); set => localEulerAngles = value.eulerAngles; }
        public Vector3 eulerAngles
        {
            get => parent == null ? euler : Quaternion.Euler(parent.eulerAngles + euler).eulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }
        public Vector3 lossyScale => parent == null ? localScale : Mul(parent.lossyScale, localScale, false);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(Mul(parent.lossyScale, localPosition, false), parent.eulerAngles.z);
            set => localPosition = parent == null ? value : Mul(parent.lossyScale, Turn(value - parent.position, -parent.eulerAngles.z), true);
        }

        static float Deg(float d) => ((d % 360f) + 360f) % 360f;

        static Vector3 Mul(Vector3 s, Vector3 v, bool divide) => divide
            ? new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z)
            : new Vector3(s.x * v.x, s.y * v.y, s.z * v.z);

        static Vector3 Turn(Vector3 v, float deg)
        {
            double r = deg * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 e) => new Quaternion { eulerAngles = new Vector3(((e.x % 360f) + 360f) % 360f, ((e.y % 360f) + 360f) % 360f, ((e.z % 360f) + 360f) % 360f) };
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float yMin => y;
        public float yMax => y + height;
    }
}
