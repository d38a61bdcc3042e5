// Stand-in for the UnityEngine game engine (transforms and plain value types). Not the engine.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private N.Quaternion _localRotation = N.Quaternion.Identity;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// There is no setter here, whereas Unity lets parent be assigned, which acts as SetParent
        /// with the world position kept.
        /// </summary>
        public Transform parent { get { return _parent; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            // Only the world position is kept here, so rotation and scale become relative to the
            // new parent, unlike Unity, which with worldPositionStays also keeps world rotation
            // and scale.
            if (worldPositionStays)
            {
                position = world;
            }
        }

        internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        internal N.Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : N.Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Turn(_parent.rotation, Vector3.Scale(_parent.lossyScale, localPosition)); }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Turn(N.Quaternion.Inverse(_parent.rotation), value - _parent.position);
                Vector3 scale = _parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Vector3 eulerAngles { get { return Euler(rotation); } set { rotation = Rotation(value); } }

        public Vector3 localEulerAngles { get { return Euler(_localRotation); } set { _localRotation = Rotation(value); } }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                _localRotation = N.Quaternion.Normalize(_localRotation * Rotation(eulers));
            }
            else
            {
                rotation = N.Quaternion.Normalize(Rotation(eulers) * rotation);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            N.Quaternion turn = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad);
            position = point + Turn(turn, position - point);
            rotation = N.Quaternion.Normalize(turn * rotation);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? Turn(rotation, translation) : translation;
        }

        private static Vector3 Turn(N.Quaternion q, Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q);
            return new Vector3(r.X, r.Y, r.Z);
        }

        /// <summary>The engine's order: z first, then x, then y.</summary>
        private static N.Quaternion Rotation(Vector3 e)
        {
            return N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad);
        }

        private static Vector3 Euler(N.Quaternion q)
        {
            Vector3 x = Turn(q, new Vector3(1f, 0f, 0f)), y = Turn(q, Vector3.up), z = Turn(q, Vector3.forward);
            return new Vector3(Wrap(MathF.Asin(Mathf.Clamp(-z.y, -1f, 1f))), Wrap(MathF.Atan2(z.x, z.z)), Wrap(MathF.Atan2(x.y, y.y)));
        }

        private static float Wrap(float radians)
        {
            float degrees = radians / Mathf.Deg2Rad % 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override string ToString() { return $"({x:0.00}, {y:0.00})"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1f / m) : zero; } }

        public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return $"({x:0.00}, {y:0.00}, {z:0.00})"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }
}
