using UnityEngine;

namespace Utils
{
    public static class Utils
    {
        /// <summary>
        /// Maps value linearly from one range onto the other; values outside it are not clamped.
        /// </summary>
        public static float MapRange(float value, MinMax fromRange, MinMax toRange)
        {
            return toRange.min + (value - fromRange.min) / (fromRange.max - fromRange.min) * (toRange.max - toRange.min);
        }

        public static Vector2 EaseVector2(Mathfx.EaseType easeType, Vector2 start, Vector2 end, float t)
        {
            // LINEAR is the only ease type; Lerp clamps t to 0..1.
            return Vector2.Lerp(start, end, t);
        }

        public static Vector2 ToVector2(this Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }
}
