using UnityEngine;

public class LoadNextScene : MonoBehaviour {
	void Start(){
		setBgLayout ();
	}


	/// <summary>
	/// Sizes the "BgMaze" sprite to the UI root plus padding while keeping a 1.38 width to height
	/// ratio.
	/// </summary>
	private void setBgLayout(){
		//padding of image from masu widget
		float padding = 10f;
		//original width  from uiroot 
		float width = SetUIRoot.UIPanelWidth;
		//original height from uiroot 
		float height = SetUIRoot.UIPanelHeight;
		//padding added
		int bgWidth = (int)(width +padding*2);
		//image aspect
		float imageAspect = 1.38f;
		// get background gameObject from unity scene
		Transform BgTransform = GameObject.Find ("BgMaze").transform;
		//set position in y axis from image 0
		BgTransform.setLocalPositionY (-1*(height+padding)/2);
		//set width of image from uiroot with paddign added
		BgTransform.GetComponent<UISprite> ().width = bgWidth;
		//set height of image from uiroot with paddign added
		BgTransform.GetComponent<UISprite> ().height = (int)(bgWidth/imageAspect);
		//calculate Image height
		int imgHeightForLoop =  (int)(bgWidth/imageAspect);
		//set main background image position in y axis
		BgTransform.GetChild (0).setLocalPositionY (imgHeightForLoop);
		////ipad :53 ,  54
		if (SetUIRoot.Aspect <= 56) {
			int imageHeight = BgTransform.transform.GetChild(0).GetComponent<UISprite>().height/6;
			BgTransform.transform.GetChild(0).addLocalPositionY(imageHeight);
		
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
