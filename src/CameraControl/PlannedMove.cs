/*
 * Base for camera moves. It holds a destination and the remaining time, records the start position
 * and full duration when Start is called, and lets subclasses compute the position for the elapsed
 * fraction.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	public abstract class PlannedMove : SequenceItem
	{
		protected float m_duration;
		protected Vector2 m_destination;

		protected Vector2 m_startPosition;
		protected bool m_started;
        protected float m_startDuration;

		public PlannedMove(Vector2 destination, float duration) : base(false)
		{
			m_destination = destination;
			m_duration = duration;
			m_started = false;
		}

		public override bool IsDone()
		{
			// A move that has not started is never done, even with zero duration.
			return m_started && m_duration <= 0f;
		}

		public bool HasStarted()
		{
			return m_started;
		}

        public virtual void Start(Vector2 startPosition)
		{
			m_startPosition = startPosition;
            // The full duration is saved so subclasses can compute the elapsed fraction as the
            // remaining time drops.
            m_startDuration = m_duration;
			m_started = true;
		}

		public virtual void UpdateMove(float deltaTime)
		{
			m_duration -= deltaTime;
		}

        public abstract Vector2 GetCurrentPosition();
	}
}
