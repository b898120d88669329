/*
 * Its state stays all zero while its duration counts down, so it acts as a gap between shakes.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
    public class PauseShake : Shake
    {
        public PauseShake(float duration) : base(duration, false)
        {
            m_duration = duration;
        }

        public override void UpdateShake(float deltaTime)
        {
            m_duration -= deltaTime;
        }
    }
}
