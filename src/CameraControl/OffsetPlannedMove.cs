/*
 * Works like a destination move, except that the constructor value is an offset from wherever the
 * base position is when the move starts.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	public class OffsetPlannedMove : PlannedMove
	{
		private Mathfx.EaseType m_easeType;

        public OffsetPlannedMove(Vector2 offset, float duration, Mathfx.EaseType easeType = Mathfx.EaseType.LINEAR)
			: base(offset, duration)
		{
			m_easeType = easeType;
		}

		public override void Start(Vector2 startPosition)
        {
            base.Start(startPosition);

            // Turns the offset into an absolute destination. For example, offset (2,0) started at
            // (5,1) targets (7,1).
            m_destination += m_startPosition;
        }

		public override Vector2 GetCurrentPosition()
		{
			var easeParam = (m_startDuration - m_duration) / m_startDuration;
			var distance = m_destination - m_startPosition;

			return m_startPosition + Utils.Utils.EaseVector2(m_easeType, Vector2.zero, distance, easeParam);
		}
	}
}
