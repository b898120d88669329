/*
 * Holds the camera's base position, z angle and orthographic size, plus per-frame offsets added by
 * other components. Apply writes each base plus its summed offsets onto the camera. Offsets are
 * cleared after each Apply, so they must be re-added every frame, while the bases persist until
 * set again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CameraControl
{
	internal class CameraModifiers
	{
		private Camera m_camera;

		private Vector3 m_basePosition;
		private float m_baseAngle;
        private float m_baseOrthographicSize;

		private List<Vector3> m_positionOffsets = new List<Vector3>();
		private List<float> m_angleOffsets = new List<float>();
        private List<float> m_orthographicSizeOffsets = new List<float>();

		public CameraModifiers(Camera camera)
		{
            this.camera = camera;
		}

        public Camera camera
        {
            // A null camera is ignored, keeping the earlier camera and its captured base size.
            set
            {
                if (value != null)
                {
                    m_camera = value;
                    // The base size is read only here. Later direct changes to orthographicSize
                    // are overwritten by Apply.
                    m_baseOrthographicSize = m_camera.orthographicSize;
                }
            }
        }

		public Vector3 basePosition
		{
			get { return m_basePosition; }
			set { m_basePosition = value; }
		}

		public float baseAngle
		{
			get { return m_baseAngle; }
			set { m_baseAngle = value; }
		}

        public float baseOrthographicSize
        {
            get { return m_baseOrthographicSize; }
            set { m_baseOrthographicSize = value; }
        }

		public void AddPositionOffset(Vector3 value)
		{
			m_positionOffsets.Add(value);
		}

		public void AddAngleOffset(float value)
		{
			m_angleOffsets.Add(value);
		}

        public void AddOrthographicSizeOffset(float value)
        {
            m_orthographicSizeOffsets.Add(value);
        }


		public void Apply()
		{
			// Without a camera nothing is applied and the offsets are not cleared, so they keep
			// accumulating.
			if (m_camera != null)
			{
				//camera position
				var posTotal = Vector3.zero;
				foreach (var pos in m_positionOffsets)
				{
					posTotal += pos;
				}
				m_camera.transform.localPosition = m_basePosition + posTotal;

				m_positionOffsets.Clear();

				//camera angle
				var angleTotal = 0f;
				foreach (var angle in m_angleOffsets)
				{
					angleTotal += angle;
				}
				// Only the z rotation is kept; x and y are set to 0 on every Apply.
				m_camera.transform.localEulerAngles = new Vector3(0, 0, m_baseAngle + angleTotal);

				m_angleOffsets.Clear();

				//camera orthographic size
				var orthographicSizeTotal = 0f;
				foreach (var orthographicSize in m_orthographicSizeOffsets)
				{
					orthographicSizeTotal += orthographicSize;
				}
				m_camera.orthographicSize = m_baseOrthographicSize + orthographicSizeTotal;

				m_orthographicSizeOffsets.Clear();
			}
		}
	}
}
