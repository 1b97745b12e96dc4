/*
 * Lays out the game-scene HUD horizontally, once at start. The pause button goes at the left
 * margin, the life-timer background at the right margin, and the map button is centered in the gap
 * between them. Awake caches the transforms and a rounded aspect ratio, and Start reads the corner
 * anchors and picks the right margin from that ratio.
 */
using UnityEngine;

/// <summary>
/// ゲームシーンのUIを管理するスクリプト
/// </summary>
public class GameSceneUI : MonoBehaviour {

    //================================================================================
    // Transform
    //================================================================================
    /// <summary>
    /// ライフタイマーのTransform
    /// </summary>
    private Transform LifeTimeBarTransform;

    /// <summary>
    /// マップを表示ボタンのTransform
    /// </summary>
    private Transform showMapTransform;

    /// <summary>
    /// ポーズボタンのTransform
    /// </summary>
    private Transform PauseTransform;
    //================================================================================
    private float aspect;
    private float leftPosX;
    private float rightPosX;
    private int widthDistance;
    private float marginRightX = 20;
    /// <summary>
    /// GameObjectやComponentを取得するメソッド群を実行
    /// </summary>
    void Awake() {

        aspect = (float)Screen.width / Screen.height; //アスペクト比を調べる処理
        // The aspect is kept as width/height times 100, rounded: 640x1136 gives 0.5634, then
        // 56.34, then 56.
        aspect = Mathf.Round(aspect * 100);

        LifeTimeBarTransform = GameObject.Find("LifeTimeBar").GetComponent<Transform>();
        showMapTransform = GameObject.Find("showMap").GetComponent<Transform>();
        PauseTransform = GameObject.Find("Pause").GetComponent<Transform>();

    }

    /// <summary>
    /// Startメソッド
    /// </summary>
    void Start() {

        leftPosX = GameObject.Find("Top Left").transform.localPosition.x;
        rightPosX = GameObject.Find("Top Right").transform.localPosition.x;

        // Ratios of 75, 66 and 56 and above get margins of 80, 40 and 20; below 56, marginRightX
        // keeps its initial 20.
        if(aspect >= 75)
        {
            marginRightX = 80;
        }
        else if(aspect >= 66)
        {
            marginRightX = 40;
        }
        else if(aspect >= 56)
        {
            marginRightX = 20;
        }
        // The anchors' absolute X values are summed, so -320 and 320 give a span of 640.
        widthDistance = (int)Mathf.Abs(leftPosX) + (int)Mathf.Abs(rightPosX);

        float marginLeftX = 20;
        PauseTransform.setLocalPositionX(marginLeftX);


        // With a span of 640, a margin of 20 and a bar width of 200, the bar background goes to X
        // 420.
        float posX = widthDistance - marginRightX - LifeTimeBarTransform.GetComponent<UISprite>().width;
        GameObject.Find("LifeTimeBarBg").transform.setLocalPositionX(posX);

        float eachObjectWidth = PauseTransform.GetComponent<UISprite>().width;

        float distance = posX - marginLeftX - eachObjectWidth;

        // With a pause width of 100, distance is 420-20-100 = 300, so the map button goes to
        // 20+100+150 = 270.
        showMapTransform.setLocalPositionX(marginLeftX + eachObjectWidth + (distance / 2));
    }
	
	/// <summary>
    /// Updateメソッド
	/// </summary>
	void Update () {
	
	}
}
