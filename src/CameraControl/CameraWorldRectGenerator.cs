/*
 * Computes the world rectangle a camera sees by taking the world point of the screen's bottom-left
 * corner and mirroring it around the camera position.
 */
using UnityEngine;
using Utils;

namespace CameraControl
{
	internal static class CameraWorldRectGenerator
	{
        public static Rect Generate()
        {
            return Generate(Camera.main);
        }

		public static Rect Generate(Camera camera)
		{
            Rect rect = new Rect();
            Vector2 a = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            // For example, a camera at (3,2) with its corner at (-5,-2) gives a 16 by 8 rect.
            var size = 2 * (camera.transform.position.ToVector2() - a);
            
            rect.width = size.x;
            rect.height = size.y;
            rect.center = camera.transform.position;

			return rect;
		}
	}
}
