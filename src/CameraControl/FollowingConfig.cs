/*
 * Inspector settings for CameraFollower: the target to chase, the move type, and the speed range
 * that is mapped onto the orthographic size range when size changes are allowed.
 */
using System;
using UnityEngine;
using Utils;

namespace CameraControl
{
    [Serializable]
    public class FollowingConfig
    {
		public enum FollowMoveType
		{
			SIMPLE, SMOOTH
		};

        public Transform transform;
        public bool allowFovChange;

        public FollowMoveType moveType = FollowMoveType.SIMPLE;

        public MinMax fovMinMax = new MinMax(5, 10);
        public MinMax speedMinMax = new MinMax(0, 5);
    }
}
