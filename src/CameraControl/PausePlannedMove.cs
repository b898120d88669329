/*
 * Keeps the base position where the move started until its duration runs out.
 */
using UnityEngine;

namespace CameraControl
{
	public class PausePlannedMove : PlannedMove
	{
		public PausePlannedMove(float duration) : base(Vector2.zero, duration)
		{}

		public override Vector2 GetCurrentPosition()
		{
            return m_startPosition;
		}
	}
}
