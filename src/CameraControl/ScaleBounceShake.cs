/*
 * Offsets the orthographic size by power times Mathfx.Bounce of the elapsed fraction, which runs
 * from 0 to 1 over the duration.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
    public class ScaleBounceShake : Shake
    {
        private float m_power;
        private float m_baseDuration;

        public ScaleBounceShake(float power, float duration, bool parallel = false)
            : base(duration, parallel)
        {
            m_power = power;
            m_baseDuration = duration;
        }

        public override void UpdateShake(float deltaTime)
        {
            m_duration -= deltaTime;

            // For example, a duration of 0.5 with 0.25 left gives a fraction of 0.5.
            var scaleMultiplier = Mathfx.Bounce((m_baseDuration - m_duration) / m_baseDuration) * m_power;
            state.fovOffset = scaleMultiplier;
        }
    }
}
