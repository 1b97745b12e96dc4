using UnityEngine;
using System.Collections;

/// <summary>
/// Changes scenes: fades out over the interval, loads, fades in. One instance is kept across
/// scenes. With the flag, the change goes through the loading scene (build index 3), which is told
/// the target when it opens.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	/// <summary>
	/// 0 is clear, 1 is black.
	/// </summary>
	private float fadeAlpha = 0;
	private string nextLevelName;

	void Awake ()
	{
		if (CheckInstance ()) {
			DontDestroyOnLoad (this.gameObject);
		}
	}

	public void LoadLevel (string scene, float interval)
	{
		LoadLevel (scene, interval, false);
	}

	public void LoadLevel (string scene, float interval, bool useLoadingScene)
	{
		StartCoroutine (TransScene (scene, interval, useLoadingScene));
	}

	/// <summary>
	/// Runs before the loading scene's Start, so LoadLevelAsync loads the scene asked for.
	/// </summary>
	void OnLevelWasLoaded (int level)
	{
		if (level == 3 && nextLevelName != null) {
			LoadLevelAsync loader = FindObjectOfType (typeof(LoadLevelAsync)) as LoadLevelAsync;
			loader.LevelName = nextLevelName;
			nextLevelName = null;
		}
	}

	/// <summary>
	/// Timed in real time, since a scene may stop the game's time.
	/// </summary>
	private IEnumerator TransScene (string scene, float interval, bool useLoadingScene)
	{
		float start = Time.realtimeSinceStartup;
		while (fadeAlpha < 1f) {
			fadeAlpha = Mathf.Clamp01 ((Time.realtimeSinceStartup - start) / interval);
			yield return null;
		}
		if (useLoadingScene) {
			nextLevelName = scene;
			Application.LoadLevel ("Loading");
		} else {
			Application.LoadLevel (scene);
		}
		yield return null;
		start = Time.realtimeSinceStartup;
		while (fadeAlpha > 0f) {
			fadeAlpha = 1f - Mathf.Clamp01 ((Time.realtimeSinceStartup - start) / interval);
			yield return null;
		}
	}
}
