/*
 * Tilts the camera by a random angle within plus or minus half the power each frame. Optionally
 * the power falls linearly to zero over the duration.
 */
using UnityEngine;

namespace CameraControl
{
    public class RotationShake : Shake
    {
        private float m_power;
        private float m_powerOffset;
        private bool m_decreasingPower;

        public RotationShake(float power, float duration, bool decreasingPower, bool parallel = false)
            : base(duration, parallel)
        {
            m_power = power;
            m_decreasingPower = decreasingPower;

            // This is the power lost per second. For example, power 10 over 2 s drops by 5 each
            // second.
            m_powerOffset = power / duration;
        }

        public override void UpdateShake(float deltaTime)
        {
            m_duration -= deltaTime;

            if (m_decreasingPower)
            {
                m_power -= m_powerOffset * deltaTime;
            }

            state.angleOffset = Random.Range(-m_power / 2, m_power / 2);
        }
    }
}
