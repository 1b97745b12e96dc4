// Stand-in for the NGUI widgets the scripts use; the atlas is a blank placeholder, so nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
	// The blank atlas has no native sizes, so the size stays.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

// The UI size: height is the nearest UIRoot's manualHeight, width keeps the screen's aspect.
public class UIPanel : MonoBehaviour
{
	public float height
	{
		get
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<UIRoot>() != null) return t.GetComponent<UIRoot>().manualHeight;
			return Screen.height;
		}
	}
	public float width { get { return height * Screen.width / Screen.height; } }
}

// NGUI's event camera; the host sends OnPress itself.
public class UICamera : MonoBehaviour { }
