/*
 * Makes the camera chase a target transform by queuing a planned move to the target's position
 * whenever its previous move is done. It can also ease the base orthographic size toward a value
 * chosen from the target's rigidbody speed. Moves go through CameraControl's public queue, so that
 * singleton must exist. Only the last queued move is kept, and it is used to decide when to queue
 * the next one.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	internal class CameraFollower
	{
		private const float MIN_DISTANCE_TO_MOVE = 0.01f;

		private CameraModifiers m_cameraModifiers;
		private FollowingConfig m_config;

		private PlannedMove m_lastPlannedMove;

		public CameraFollower(CameraModifiers cameraModifiers, FollowingConfig config)
		{
			m_cameraModifiers = cameraModifiers;
			m_config = config;

			m_lastPlannedMove = null;
		}

		public void Update()
		{
			if (m_config.transform != null)
			{
				
				//create a new planned move to the player if the last move has finished
				if (m_lastPlannedMove == null || m_lastPlannedMove.IsDone())
				{
					// Gaps under 0.01 world units queue nothing, so a resting target does not
					// create a move every frame.
					if(Vector2.Distance(m_config.transform.position.ToVector2(),m_cameraModifiers.basePosition.ToVector2()) > MIN_DISTANCE_TO_MOVE) {
						m_lastPlannedMove = CreatePlannedMove();
						CameraControl.Get().AddPlannedMove(m_lastPlannedMove);
					}
				}
				
				//calculate fov based on player speed
				if (m_config.allowFovChange)
				{
					if (m_config.transform.rigidbody2D != null)
					{
						var speed = m_config.speedMinMax.Clamp(m_config.transform.rigidbody2D.velocity.magnitude);
						var targetFov = Utils.Utils.MapRange(speed, m_config.speedMinMax, m_config.fovMinMax);

						// Each frame closes deltaTime/2 of the gap to the clamped target. For
						// example, a size of 5 with a target of 7 and deltaTime 0.1 grows by 0.1.
						m_cameraModifiers.baseOrthographicSize += Time.deltaTime * (m_config.fovMinMax.Clamp(targetFov) - m_cameraModifiers.baseOrthographicSize) / 2;
					}
					else
					{
                        Debug.LogWarning("allowFovChange was set, but the transform doesn't contain rigidbody!");
					}
				}
			}
		}

		private PlannedMove CreatePlannedMove()
		{
			var position = (Vector2)m_config.transform.position;
			PlannedMove move;

			switch (m_config.moveType)
			{
				case FollowingConfig.FollowMoveType.SMOOTH:
					move = new SmoothCameraFollowPlannedMove(position);
					break;
				case FollowingConfig.FollowMoveType.SIMPLE:
					move = new SimpleCameraFollowPlannedMove(position);
					break;
				default:
					move = new SimpleCameraFollowPlannedMove(position);
					break;
			}
			return move;
		}

		public class SimpleCameraFollowPlannedMove : PlannedMove
		{
			/// <summary>
			/// With a duration of 0 the move counts as done as soon as it has started, so the base
			/// position jumps straight to the destination.
			/// </summary>
			public SimpleCameraFollowPlannedMove(Vector2 destination) : base(destination, 0)
			{}

			public override Vector2 GetCurrentPosition()
			{
				return m_destination;
			}
		}

		public class SmoothCameraFollowPlannedMove : PlannedMove
		{
			public SmoothCameraFollowPlannedMove(Vector2 destination) : base(destination, 0)
			{}

			public override Vector2 GetCurrentPosition()
			{
				return m_destination;
			}
		}
	}
}
