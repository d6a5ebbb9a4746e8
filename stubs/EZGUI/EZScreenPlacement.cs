// Stand-in for EZ GUI's EZScreenPlacement: places an object at a pixel offset from a screen edge or centre.
using System;
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN { SCREEN_LEFT, SCREEN_RIGHT, SCREEN_CENTER }
	public enum VERTICAL_ALIGN { SCREEN_TOP, SCREEN_BOTTOM, SCREEN_CENTER }

	[Serializable]
	public class RelativeTo
	{
		public HORIZONTAL_ALIGN horizontal;
		public VERTICAL_ALIGN vertical;
	}

	public Camera renderCamera;
	public RelativeTo relativeTo = new RelativeTo();

	// x is counted from the left edge, the right edge or the middle; y upward from the bottom, the top or
	// the middle; z is the distance in front of the camera.
	public Vector3 ScreenPosToWorldPos(Vector3 screenPos)
	{
		float x = screenPos.x, y = screenPos.y;
		if (relativeTo.horizontal == HORIZONTAL_ALIGN.SCREEN_RIGHT)
			x += renderCamera.pixelWidth;
		else if (relativeTo.horizontal != HORIZONTAL_ALIGN.SCREEN_LEFT)
			x += renderCamera.pixelWidth / 2f;
		if (relativeTo.vertical == VERTICAL_ALIGN.SCREEN_TOP)
			y += renderCamera.pixelHeight;
		else if (relativeTo.vertical != VERTICAL_ALIGN.SCREEN_BOTTOM)
			y += renderCamera.pixelHeight / 2f;
		return renderCamera.ScreenToWorldPoint(new Vector3(x, y, screenPos.z));
	}
}
