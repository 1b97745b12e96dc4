/*
 * Extension helpers that change one coordinate of a Transform's local position, world position,
 * local scale or local Euler angles. Each reads the whole vector, changes the one component and
 * writes the vector back, because Transform's vector properties return copies that cannot be
 * edited in place.
 */
using UnityEngine;

/// <summary>
/// Shortcuts that set or add one component of a Transform and keep the others.
/// </summary>
public static class TransformExtensions {

	public static void setLocalPositionX (this Transform transform, float x) {
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}

	public static void setLocalPositionY (this Transform transform, float y) {
		Vector3 pos = transform.localPosition;
		pos.y = y;
		transform.localPosition = pos;
	}

	public static void setPositionY (this Transform transform, float y) {
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}

	public static void setLocalScaleX (this Transform transform, float x) {
		Vector3 scale = transform.localScale;
		scale.x = x;
		transform.localScale = scale;
	}

	/// <summary>
	/// Goes through setLocalPositionY, so adding 0.5 to a y of 1.01 gives 1.51, with x and z kept.
	/// </summary>
	public static void addLocalPositionY (this Transform transform, float y) {
		transform.setLocalPositionY (transform.localPosition.y + y);
	}

	public static void addLocalEulerAnglesY (this Transform transform, float y) {
		Vector3 angles = transform.localEulerAngles;
		angles.y += y;
		transform.localEulerAngles = angles;
	}
}
