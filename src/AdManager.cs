/*
 * Routes game events on a persistent object to ad, social and leaderboard calls, either on a
 * WebViewObject component or on an Android Java plugin object. Awake keeps the first instance
 * alive across scenes and creates the plugin. Start initializes the web view and shows the opening
 * ads. Each scene load then switches ads by build index: 0 and 1 set up menu or play ads, while 2
 * reports the score and shows the review prompt and splash ad. Scores are read from PlayerPrefs
 * float keys, where -1 marks a run with no finished time.
 */
using UnityEngine;

/// <summary>
/// This class mediates the opening of the Ad.
/// 広告の表示を仲介するクラスです。
/// </summary>
[RequireComponent (typeof(WebViewObject))]
public class AdManager : SingletonMonoBehaviour<AdManager>
{
	// Web表示用
	WebViewObject webViewObjectScript;

	//Android関連
	private AndroidJavaObject NorvetroPlugin;
	
	/************************************************************/
	/**
	 * 初期化処理
	 */
	static bool created = false;
	/// <summary>
	/// The static flag is set only once per process, so only the first AdManager calls
	/// DontDestroyOnLoad and any later copy, such as one from a reloaded scene, is destroyed.
	/// </summary>
	void Awake ()
	{
		//シーンをまたいでも破壊しない
		if (!created) {
			DontDestroyOnLoad(this.gameObject);
			created = true;
		}
		else{
			Destroy(this.gameObject);
		}
		//Androidプラグイン処理
		NorvetroPlugin = new AndroidJavaObject("jp.co.norvetro.SolidMaze.NorvetroPlugin");
	}
	
	// Use this for initialization
	void Start ()
	{
		// webview関連
		webViewObjectScript = GetComponent<WebViewObject>();
		// RequireComponent normally adds the component already, so this adds one only if it is
		// missing at runtime.
		if (webViewObjectScript == null)
		{
			webViewObjectScript = gameObject.AddComponent<WebViewObject>();
		}
		webViewObjectScript.Init();
		webViewObjectScript.AdstirInit();
		webViewObjectScript.webViewNorvetroInit();
		webViewObjectScript.asutarisukuLoad();
		webViewObjectScript.AsteriskIconTitle (false);
		webViewObjectScript.showObdanexHedderAd();

		showAppliPromotionPreload (false);

		webViewObjectScript.AdstirSetVisibility (true);

		//Androidの随時アドプラグイン開始
		NorvetroPlugin.Call("genuineAdPreparation");
		//スターIcon表示
		showIconAd (0);
	}


	/// <summary>
	/// Ons the level was loaded.
	/// </summary>
	/// <param name="level">Level.</param>
	void OnLevelWasLoaded(int level) {
		// Level 0 ads are switched only by the object registered as the singleton instance; levels
		// 1 and 2 have no such check.
		if (level == 0 && SingletonMonoBehaviour<AdManager>.Instance == this)
		{
			showIconAd(level);
			showNorvetroHeaderAd(true);
			showAppliPromotionPreload(false);
			showGenuineAdInAndroid(false);
		}
		if(level == 1){
			showIconAd(level);
			showNorvetroHeaderAd(false);
			webViewObjectScript.reportGameStartToFlurry ();
			showGenuineAdInAndroid(false);
		}
		// This if-else pairs only with level 2, so every other level, including 0 and 1, also
		// reaches the else branch and hides the Android ad.
		if(level == 2){
			showIconAd(level);
			// check pointを見てレビュー画面を表示
			int ptNum = PlayerPrefs.GetInt("currCheckPt", 0);
			showReviewPopUp(ptNum);
			sendScoreToLeaderBoard ();
			showNorvetroHeaderAd(true);
			showSplashAd ();
			showGenuineAdInAndroid(true);
		}
		else{
			showGenuineAdInAndroid(false);
		}
	}
		
	//復帰時
	void OnApplicationPause(bool paused) {
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		//戻るボタンが押されたとき
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//プラグインのExitAd表示処理を呼び出し
			NorvetroPlugin.Call("showExitAd");
		}
	}

	//SceneManager呼び出しと広告のシーン毎の表示・非表示制御
	public void gameStart()	{
		// The scene change goes through FadeManager with a 0.25 fade time; the per-scene ad
		// changes then follow from OnLevelWasLoaded.
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("MainScene", 0.25f);
	}

	//twitterにベストスコアをつぶやく
	public void ShowTwitterWithBestScore()	{		 
		// The stored float is truncated, so a best time of 42.9 is tweeted as 42.
		int bestTime = (int)PlayerPrefs.GetFloat("bestTime", 0);
		webViewObjectScript.SendTweetBestScore (bestTime);
	}

	//twitterにスコアをつぶやく
	public void ShowTwitterWithScore()
	{
		float finalTime = PlayerPrefs.GetFloat ("finalTime", 0);		 
		// A value of -1 means no finished run and is tweeted as 0; any other value is truncated,
		// so 37.6 becomes 37.
		if (!finalTime.Equals (-1.0f)) {
			webViewObjectScript.SendTweetScore ((int)finalTime);
		} else {
			webViewObjectScript.SendTweetScore (0);
		}
	}

	//GameCenter表示
	public void showGameCenter() {
		webViewObjectScript.showLeaderBoard();
	}
	//GameCenter送信
	public void sendScoreToLeaderBoard() {
		float scoreTime = PlayerPrefs.GetFloat ("finalTime", 0);
		// A time of -1 is never reported, but a missing key reads as 0 and is reported as 0.
		if (!scoreTime.Equals (-1.0f)){
			webViewObjectScript.rankingReportScore((int) scoreTime);
		}
	}

	//共通でスターのアイコンを表示
	private void showIconAd(int scene) {
		// Indices 0 and 1 are swapped before reaching the plugin, so scene 0 sends 1 and scene 1
		// sends 0; 2 and above pass through unchanged.
		switch (scene) {
		case 0:
			scene = 1;
			break;
		case 1:
			scene = 0;
			break;
		}
		NorvetroPlugin.Call("showIconAd", scene);
	}

	//Androidのみ随時アドの表示
	private void showGenuineAdInAndroid(bool visible) {
		NorvetroPlugin.Call ("showGenuineAd", visible);
	}

	//AdM関連
	public void showGameFeat(){
		webViewObjectScript.ShowGameFeat ();
	}


	// AdM App Widget
	public void showAppliPromotion(){
		webViewObjectScript.ShowAppliPromotion ();
	}

	// AdM App Widget
	public void showAppliPromotionPreload(bool visibility){
		webViewObjectScript.ShowAppliPromotionPreload (visibility);
	}

	// Norvetro Ad
	public void showNorvetroWeb(){
		webViewObjectScript.SetVisibility (true);
	}


	// iMobile
	public void ShowiMobileInterstatial(){
		webViewObjectScript.ShowiMobileInterstatial ();
	}

	// mMedia
	public void show_mMediaInterstatial(){
		webViewObjectScript.Show_mMediaInterstatial ();
	}

	public void showGoodAd() {
		webViewObjectScript.ShowGoodAd(true);
	}

	public void showNorvetroHeaderAd(bool visibility) {
		webViewObjectScript.webViewNorvetroAd_SetVisibility (visibility);
	}

	public void showiMobileIcon (bool visibility) {
		webViewObjectScript.iMobileIconVisibility (visibility);
	}
	public void showReviewPopUp(int currCheckPoint) {
		webViewObjectScript.showReviewPopUp (currCheckPoint);
	}
	//mMediaスプラッシュバナーを呼び出し
	public void showSplashAd() {
		webViewObjectScript.ShowSplashAd ();
	}
	//全ての表示を消して、ハイスコア表示用広告を表示
	public void pushHomeButton() {
		webViewObjectScript.PushHomeButton ();
	}
	//リトライを押した時
	public void pushRetryButton() {
		// Passing 0 makes the plugin receive 1, the same value it gets when scene 0 loads.
		showIconAd (0);
		webViewObjectScript.PushRetryButton ();
	}
}
