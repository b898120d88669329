/*
 * Drives the main camera each frame. The follower queues planned moves toward a target, and the
 * shake and planned-move sequencers push offsets and a base position into a shared
 * CameraModifiers; Apply then writes the totals onto the camera. Optional clamping afterwards
 * shrinks and shifts the view so it stays inside sceneRect. Awake must build these helpers before
 * any shake or move is added, because the public methods go straight to the sequencers.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
    public class CameraControl : MonoBehaviourSingleton<CameraControl>
    {
        public FollowingConfig followingConfig;
        public ShakingConfig shakingConfig;

        public bool boundToScene = false;
        public Rect sceneRect = new Rect(0, 0, 0, 0);

        private CameraFollower m_follower;
        private ShakeSequencer m_shakeSequencer;
        private PlannedMoveSequencer m_plannedMoveSequencer;

        private CameraModifiers m_cameraModifiers;

		private void Awake()
		{
			name = "Camera";
			
			//add this component to the camera if there's no camera
			if (camera == null)
            {
                gameObject.AddComponent<Camera>();
            }

            transform.eulerAngles = new Vector3();
			transform.localScale = Vector3.one;

            //delete duplicates of this component
            GameObject mainCameraObject = GameObject.FindWithTag("MainCamera");
            // Another object tagged MainCamera with a different camera is destroyed, and this
            // object takes the tag, so tag lookups resolve here afterwards.
            if (mainCameraObject != null)
            {
                Camera mainCamera = mainCameraObject.GetComponent<Camera>();
                if (mainCamera != camera)
                {
                    Destroy(mainCameraObject);
                }
            }
            tag = "MainCamera";

            // CameraModifiers takes the camera's current orthographicSize as its base size. The
            // local position becomes the base position.
            m_cameraModifiers = new CameraModifiers(camera);
            m_cameraModifiers.basePosition = transform.localPosition;

            m_follower = new CameraFollower(m_cameraModifiers, followingConfig);
            m_shakeSequencer = new ShakeSequencer(m_cameraModifiers, shakingConfig);
            m_plannedMoveSequencer = new PlannedMoveSequencer(m_cameraModifiers, transform);
		}

        private void Update()
        {
            // The follower and both sequencers only record values into m_cameraModifiers. Nothing
            // reaches the camera until Apply, which also clears the offsets for the next frame.
            m_follower.Update();

            m_shakeSequencer.Update();
            m_plannedMoveSequencer.Update();
            
            m_cameraModifiers.Apply();

            if (boundToScene)
            {
                BoundCameraToScene();
            }
        }

        private void BoundCameraToScene()
        {
            Rect camRect = GetWorldRect();
            // A rect with zero area, such as the default, is rejected with a warning and no
            // clamping.
            if (sceneRect.width * sceneRect.height <= 0)
            {
                Debug.LogWarning(" Invalid sceneRect size: " + sceneRect);
                return;
            }

            // This zooms in 0.1 per step until the view fits the scene. It changes
            // orthographicSize directly, and Apply resets the size from its base every frame, so
            // this check repeats each frame.
            while (sceneRect.width < camRect.width || sceneRect.height < camRect.height)
            {
                camera.orthographicSize -= 0.1f;
                camRect = GetWorldRect();
            }

            Rect target = new Rect(camRect);
            target.center = transform.position;

            // Each axis is shifted just enough to put the crossing edge on the scene border. For
            // example, with a scene spanning x from 0 to 20 and a view 10 wide centred at 3, xMin
            // is -2, so x becomes 0 and the centre becomes 5.
            if (target.xMin < sceneRect.xMin)
            {
                target.x = sceneRect.xMin;
            }
            else if (target.xMax > sceneRect.xMax)
            {
                target.x = sceneRect.xMax - target.width;
            }
            if (target.yMin < sceneRect.yMin)
            {
                target.y = sceneRect.yMin;
            }
            else if (target.yMax > sceneRect.yMax)
            {
                target.y = sceneRect.yMax - target.height;
            }

            // This runs after Apply, so the clamp holds for this frame's rendering, while
            // basePosition keeps the unclamped value.
            transform.localPosition = target.center;
        }

        public Rect GetWorldRect()
        {
            if (camera != null)
            {
                return CameraWorldRectGenerator.Generate(camera);
            }
            return new Rect();
        }


        /// <summary>
        /// Replaces whatever is queued with this one shake; AddShake appends instead.
        /// </summary>
        public void SetShake(Shake shake)
        {
            ClearShakes();
            AddShake(shake);
        }

        public void AddShake(Shake shake)
        {
            m_shakeSequencer.AddLast(shake);
        }

        public void ClearShakes()
        {
            m_shakeSequencer.Clear();
        }


        /// <summary>
        /// Replaces whatever is queued with this one move; AddPlannedMove appends instead.
        /// </summary>
        public void SetPlannedMove(PlannedMove move)
        {
            ClearPlannedMoves();
            AddPlannedMove(move);
        }

        public void AddPlannedMove(PlannedMove move)
        {
            m_plannedMoveSequencer.AddLast(move);
        }

        public void ClearPlannedMoves()
        {
            m_plannedMoveSequencer.Clear();
        }
    }
}
