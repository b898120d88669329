/*
 * Moves from the position recorded at Start to a fixed world destination over the duration, along
 * the chosen ease curve.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	public class DestinationPlannedMove : PlannedMove
	{
		private Mathfx.EaseType m_easeType;

		public DestinationPlannedMove(Vector2 destination, float duration, Mathfx.EaseType easeType = Mathfx.EaseType.LINEAR) : base(destination, duration)
		{
			m_easeType = easeType;
		}

		public override Vector2 GetCurrentPosition()
		{
            // The parameter is 0 when the move starts and reaches 1 when the remaining time hits
            // 0.
            var easeParam = (m_startDuration - m_duration) / m_startDuration;
			var distance = m_destination - m_startPosition;

			return m_startPosition + Utils.Utils.EaseVector2(m_easeType, Vector2.zero, distance, easeParam);
		}
	}
}
