/*
 * Moves the camera to a random point within a circle of radius power each frame. Optionally the
 * power falls linearly to zero over the duration.
 */
using UnityEngine;

namespace CameraControl
{
    public class SimpleShake : Shake
    {
        private float m_power;
        private float m_powerOffset;
        private bool m_decreasingPower;

        public SimpleShake(float power, float duration, bool decreasingPower, bool parallel = false)
            : base(duration, parallel)
        {
            m_power = power;
            m_decreasingPower = decreasingPower;

            // For example, power 0.5 over 0.25 s loses 2 per second and reaches 0 at the end.
            m_powerOffset = power / duration;
        }

        public override void UpdateShake(float deltaTime)
        {
            m_duration -= deltaTime;

            if (m_decreasingPower)
            {
                m_power -= m_powerOffset * deltaTime;
            }

            state.positionOffset = Random.insideUnitCircle * m_power;
        }
    }
}
