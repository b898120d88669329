using UnityEngine;

namespace Utils
{
    public static class Mathfx
    {
        public enum EaseType
        {
            LINEAR
        }

        /// <summary>
        /// Three bounces up from 0, each lower than the last, down to 0 at t = 1.
        /// </summary>
        public static float Bounce(float t)
        {
            return Mathf.Abs(Mathf.Sin(t * Mathf.PI * 3)) * (1 - t);
        }
    }
}
