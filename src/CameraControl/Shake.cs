/*
 * Base for camera shakes. Each shake holds a remaining duration and a ShakeState of position,
 * angle and size offsets, which UpdateShake rewrites every frame. A shake is done once its
 * remaining time drops to zero or below.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
    public abstract class Shake : SequenceItem
    {
        public class ShakeState
        {
            public Vector2 positionOffset = new Vector2();
            public float angleOffset;
            public float fovOffset;

            /// <summary>
            /// Builds a new state from component-wise sums and leaves both operands unchanged. This
            /// way, summing into a fresh total each frame never alters a shake's own state.
            /// </summary>
            public static ShakeState operator + (ShakeState state1, ShakeState state2)
            {
                return new ShakeState
                {
                    positionOffset = state1.positionOffset + state2.positionOffset,
                    angleOffset = state1.angleOffset + state2.angleOffset,
                    fovOffset = state1.fovOffset + state2.fovOffset
                };
            }
        }

        protected float m_duration;

        protected ShakeState m_state = new ShakeState();

        public Shake(float duration, bool parallel) : base(parallel)
        {
            m_duration = duration;
        }

        public ShakeState state
        {
            get { return m_state; }
        }

        public override bool IsDone()
        {
            return m_duration <= 0;
        }

        public abstract void UpdateShake(float deltaTime);
    }
}
