/*
 * Runs the current queued move. The first time it sees a move, it starts it from the present base
 * position; then it advances the move's timer and writes the move's position back as the camera's
 * new base position.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	internal class PlannedMoveSequencer : Sequencer<PlannedMove>
	{
		private CameraModifiers m_cameraModifiers;

		public PlannedMoveSequencer(CameraModifiers cameraModifiers, Transform cameraContainer)
		{
			m_cameraModifiers = cameraModifiers;
		}

		public override void Update()
		{
			base.Update();

			var current = GetCurrentItem();
			if (current != null)
			{
				if (!current.HasStarted())
				{
                    current.Start(m_cameraModifiers.basePosition); 
				}

				current.UpdateMove(Time.deltaTime);
				m_cameraModifiers.basePosition = current.GetCurrentPosition();
			}
		}
	}
}
