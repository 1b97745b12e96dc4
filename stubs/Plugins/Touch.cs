// Stand-in for the UIJoystick and EasyTouch touch plug-ins: the host sets the stick and the touch count.
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
	// -1..1 on each axis.
	public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
	public bool enable = true;
	public static int GetTouchCount() { return Input.touchCount; }
}
