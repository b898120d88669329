/*
 * Each frame, advances every active shake and sums their states into a fresh total. It optionally
 * scales the position part by the base orthographic size, then hands the three offsets to
 * CameraModifiers. Because the total is rebuilt from zero every frame, a finished shake leaves no
 * lasting offset.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	internal class ShakeSequencer : Sequencer<Shake>
	{
        private CameraModifiers m_cameraModifiers;
        private ShakingConfig m_config;

        public ShakeSequencer(CameraModifiers cameraModifiers, ShakingConfig config)
		{
			m_cameraModifiers = cameraModifiers;
            m_config = config;
		}

		public override void Update()
		{
			base.Update();

            var currentShakes = GetCurrentItems();
			var shakeState = new Shake.ShakeState();
			
            foreach (Shake shake in currentShakes)
			{
                shake.UpdateShake(Time.deltaTime);

				shakeState += shake.state;
			}

            // Only the position offset is scaled; the angle and size offsets pass through
            // unchanged.
            if (m_config.powerBasedOnFov)
            {
                // Full power at the top of fovMinMax, none at its bottom.
                shakeState.positionOffset *= Utils.Utils.MapRange(m_config.fovMinMax.Clamp(m_cameraModifiers.baseOrthographicSize), m_config.fovMinMax, new MinMax(0, 1));
            }

            m_cameraModifiers.AddPositionOffset(shakeState.positionOffset);
            m_cameraModifiers.AddOrthographicSizeOffset(shakeState.fovOffset);
            m_cameraModifiers.AddAngleOffset(shakeState.angleOffset);
        }
	}
}
