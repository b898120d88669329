/*
 * Inspector settings for scaling shake position offsets by the camera's base orthographic size
 * within fovMinMax.
 */
using System;

namespace CameraControl
{
    [Serializable]
    public class ShakingConfig
    {
        public bool powerBasedOnFov;
        public Utils.MinMax fovMinMax = new Utils.MinMax(0, 5);
    }
}
