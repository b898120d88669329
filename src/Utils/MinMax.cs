/*
 * A pair of float bounds: Clamp keeps a value between them, and Utils.MapRange reads two of them
 * as the ranges to map between.
 */
using System;
using UnityEngine;

namespace Utils
{
    [Serializable]
    public class MinMax
    {
        public float min;
        public float max;

        public MinMax(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public float Clamp(float value)
        {
            return Mathf.Clamp(value, min, max);
        }
    }
}
