// Stand-in for Unity's value types and small classes (vectors, Quaternion, Color, LayerMask, KeyCode, SerializeField,
// yield instructions, and blank Sprite, Material and SpriteRenderer placeholders): only what the game's scripts, the
// example and the tests call.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 right => new Vector2(1f, 0f);
        public static Vector2 left => new Vector2(-1f, 0f);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// A turn about z alone, in degrees: the only turn this game makes.
    /// </summary>
    public struct Quaternion
    {
        internal float angle;

        internal Quaternion(float angle) => this.angle = angle;

        /// <summary>
        /// Unlike Unity's Quaternion, which holds a full rotation, x and y always read 0 here. z is
        /// the stored angle wrapped into 0 to 360, so -90 gives 270.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0f, 0f, (angle % 360f + 360f) % 360f);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double radians = rotation.angle * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color green => new Color(0f, 1f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// These members number from 0, unlike Unity's KeyCode, where for example Space is 32 and A is
    /// 97.
    /// </summary>
    public enum KeyCode
    {
        A,
        D,
        P,
        R,
        Space,
        Escape,
        LeftArrow,
        RightArrow,
        F1,
        F9
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class SpriteRenderer : Component
    {
    }
}
