using UnityEngine;

/// <summary>
/// The camera's position.
/// </summary>
struct CameraPosition
{
	/// <summary>
	/// 位置.
	/// </summary>
	private Vector3		position;
	public Vector3 Position
	{
		get{return position;}
		set{position = value;}
	}

	/// <summary>
	/// 現在地の座標とカメラ.
	/// </summary>
	private Transform	xForm;
	public Transform XForm
	{
		get{return xForm;}
		set{xForm = value;}
	}

	/// <summary>
	/// Load the specified transform, camName, pos, and parent.
	/// ロード.
	/// </summary>
	/// <param name="camName">Camera name.</param>
	/// <param name="pos">Position.</param>
	/// <param name="transform">Transform.</param>
	/// <param name="parent">Parent.</param>
	public void Init( string camName, Vector3 pos, Transform transform, Transform parent )
	{
		// Position and transform
		position = pos;
		// Init changes only the copy it is called on, since this is a struct; the transform
		// changes show through every copy.
		xForm = transform;
		xForm.name = camName;
		// The parent is set first so the local position below is measured from it.
		xForm.parent = parent;
		xForm.localPosition = Vector3.zero;
		xForm.localPosition = position;
	}
}
