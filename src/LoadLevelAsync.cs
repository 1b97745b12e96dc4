/*
 * Starts an asynchronous load of levelName and, for MainScene, animates the loading bar. Start
 * does this only when the loaded level index is 3; ActivateScene starts it on demand and looks up
 * the bar itself first.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAsync : MonoBehaviour
{
	private AsyncOperation async;
	private string levelName ="MainScene";
	//Image
	private GameObject nowLoadingImage;
	//Bar
	private GameObject LoadingBarFront;
	//Bar float
	private float progressValue;

	public string LevelName {
		get {
			return levelName;
		}
		set {
			levelName = value;
		}
	}

	private IEnumerator StartLoading(){
		async = Application.LoadLevelAsync (levelName);
		progressValue = 0f;
		if (levelName == "MainScene") {
						// The bar's x scale grows by 0.1 every 0.05 seconds up to about 0.9
						// without reading async.progress; other levels poll async.progress each
						// frame instead.
						while (progressValue < .9f) {
								LoadingBarFront.transform.setLocalScaleX (progressValue);
								progressValue += .1f;
								yield return new WaitForSeconds(0.05f);
						}
				} else {
			while (async.progress< .9f) {
				yield return null;
			}
			
		}

		Debug.Log ("Loading complete");
	}
	
	public void Start(){
		if (Application.loadedLevel == 3) {
			nowLoadingImage = GameObject.Find ("NowLoadingGrp");
			LoadingBarFront = GameObject.Find("LoadingBarFront");
						StartCoroutine (StartLoading ());
		}
				
	}
	public void ActivateScene(){
		LoadingBarFront = GameObject.Find("LoadingBarFront");
		StartCoroutine (StartLoading ());
	}
}
