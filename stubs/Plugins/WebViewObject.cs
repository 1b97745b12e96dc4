// Stand-in for the web view plug-in and the ad, ranking and sharing services behind it: each call prints one line.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	static void Say(object[] args = null, [CallerMemberName] string member = "")
	{
		Console.WriteLine("[ad] " + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
	}

	public void Init() { Say(); }
	public void AdstirInit() { Say(); }
	public void webViewNorvetroInit() { Say(); }
	public void asutarisukuLoad() { Say(); }
	public void AsteriskIconTitle(bool visible) { Say(new object[] { visible }); }
	public void showObdanexHedderAd() { Say(); }
	public void AdstirSetVisibility(bool visible) { Say(new object[] { visible }); }
	public void reportGameStartToFlurry() { Say(); }
	public void SendTweetBestScore(int score) { Say(new object[] { score }); }
	public void SendTweetScore(int score) { Say(new object[] { score }); }
	public void showLeaderBoard() { Say(); }
	public void rankingReportScore(int score) { Say(new object[] { score }); }
	public void ShowGameFeat() { Say(); }
	public void ShowAppliPromotion() { Say(); }
	public void ShowAppliPromotionPreload(bool visible) { Say(new object[] { visible }); }
	public void SetVisibility(bool visible) { Say(new object[] { visible }); }
	public void ShowiMobileInterstatial() { Say(); }
	public void Show_mMediaInterstatial() { Say(); }
	public void ShowGoodAd(bool visible) { Say(new object[] { visible }); }
	public void webViewNorvetroAd_SetVisibility(bool visible) { Say(new object[] { visible }); }
	public void iMobileIconVisibility(bool visible) { Say(new object[] { visible }); }
	public void showReviewPopUp(int checkPoint) { Say(new object[] { checkPoint }); }
	public void ShowSplashAd() { Say(); }
	public void PushHomeButton() { Say(); }
	public void PushRetryButton() { Say(); }
}
