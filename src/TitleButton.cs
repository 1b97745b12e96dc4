/*
 * Handles presses on the title-screen buttons. One script sits on each button, and the object's
 * name, read in Awake, selects the action in OnPress. Start finds the ad manager, the web view,
 * the sound manager, the how-to panels and the level chooser, and shows the muted speaker icon if
 * the stored volumeOff flag is not "false". Actions open ad or web views, show or hide the how-to
 * screen by moving it to Y 0 or 2000, toggle volume, or load MainScene through FadeManager with a
 * 0.25 fade.
 */
using UnityEngine;
using System;

/// <summary>
/// タイトルのボタンの挙動を管理するスクリプト
/// </summary>
public class TitleButton : MonoBehaviour {

    /// <summary>
    /// WebViewObjectスクリプトコンポーネント
    /// </summary>
    WebViewObject webViewObjectScript;

    /// <summary>
    /// AdManagerスクリプトコンポーネント
    /// </summary>
    AdManager AdManagerScript;

    /// <summary>
    /// サウンドマネージャ
    /// </summary>
    SoundManager soundManagerScript;

    //================================================================================
    // Transform
    //================================================================================
    /// <summary>
    /// プレイ方法の背景黒色
    /// </summary>
    private Transform BgHowToTransform;

    /// <summary>
    /// プレイ方法のTransform
    /// </summary>
    private Transform howToTransform;

    /// <summary>
    /// このゲームオブジェクトの名前
    /// </summary>
    string gameObjectName;
    //================================================================================
    private GameObject ChooseLevel;

    private float aspect;

    /// <summary>
    /// GameObjectやComponentを取得するメソッド群を実行
    /// </summary>
    void Awake()
    {
        aspect = (float)Screen.width / Screen.height; //アスペクト比を調べる処理
        aspect = Mathf.Round(aspect * 100);
        // The name is read only once, so renaming the object later does not change which case
        // OnPress takes.
        gameObjectName = this.gameObject.name;
    }

    /// <summary>
    /// 時間の文字列を整形する関数
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    string formatedTimeString(float input)
    {

        int sec;
        // Same formatting as Title's copy: 65.2 seconds gives "01:05".
        int min = Mathf.FloorToInt(input / 60);
        sec = Mathf.FloorToInt(input - min * 60);

        string oString;

        oString = (min < 10) ? "0" + min.ToString() : min.ToString();
        oString += ":";
        oString += (sec < 10) ? "0" + sec.ToString() : sec.ToString();

        return oString;
    }

    /// <summary>
    /// Startメソッド
    /// </summary>
    void Start()
    {

        AdManagerScript = FindObjectOfType(typeof(AdManager)) as AdManager;



        // Each button instance repeats these lookups. GameObject.Find returns null for a missing
        // or inactive object, and the GetComponent call that follows then throws.
        webViewObjectScript = GameObject.Find("AdManager").GetComponent<WebViewObject>();
        soundManagerScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        BgHowToTransform = GameObject.Find("BgHowTo").GetComponent<Transform>();
        howToTransform = GameObject.Find("HowTo").GetComponent<Transform>();

        // An ordinal comparison means any stored value except exactly "false" counts as muted.
        if (!String.Equals(PlayerPrefs.GetString("volumeOff", "false"), "false", StringComparison.Ordinal))
        {
            GameObject.Find("VolumeBtn").GetComponent<UISprite>().spriteName = "title_icon_speaker_off";
        }

        // GameObject.Find only returns active objects, so ChooseLevel must be active at Start; it
        // is hidden by position rather than deactivated.
        ChooseLevel = GameObject.Find("ChooseLevel").gameObject;
        
    }

    /// <summary>
    /// サウンド音量のボタンを押したときの処理
    /// </summary>
	public void onSetVolume()
    {
        // Works like Title.onSetVolume but also swaps this button's own speaker sprite to match
        // the new state.
        if (String.Equals(PlayerPrefs.GetString("volumeOff", "false"), "false", StringComparison.Ordinal))
        {
            this.gameObject.GetComponent<UISprite>().spriteName = "title_icon_speaker_off";
            soundManagerScript.volumeOnOff(false);
            PlayerPrefs.SetString("volumeOff", "true");

        }
        else
        {
            this.gameObject.GetComponent<UISprite>().spriteName = "title_icon_speaker_on";
            soundManagerScript.volumeOnOff(true);
            PlayerPrefs.SetString("volumeOff", "false");

        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// ボタン押したときの処理
    /// </summary>
    void OnPress(bool isDown)
    {
        // Acts only on press-down; a release does nothing. Every button except VolumeBtn plays the
        // enter sound before its action.
        if (isDown)
        {
            if(gameObjectName != "VolumeBtn")
            {
                soundManagerScript.playSound(soundName.SE_Enter);
            }
            

            switch (gameObjectName)
            {
                case "CheckBtn":
                    AdManagerScript.showGameFeat();
                    break;

                case "ExclamationBtn":
                    AdManagerScript.showAppliPromotion();


                    break;

                case "NorvetroBtn":

                    AdManagerScript.showNorvetroWeb();
                    break;

                case "RankingBtn":
                    AdManagerScript.showGameCenter();
                    // Ranking shows both the ranking view and a splash ad.
                    AdManagerScript.showSplashAd();
                    break;

                case "QuestionBtn":
                    // The how-to background and panel are shown by moving them to Y 0; the "HowTo"
                    // case moves both back to 2000.
                    BgHowToTransform.setLocalPositionY(0);

                    

                    if (aspect >= 75)
                    {
                        howToTransform.setLocalPositionY(0);

                    }
                    else
                    {
                        howToTransform.setLocalPositionY(0);

                    }
                    break;

                case "ShareBtn":
                    AdManagerScript.ShowTwitterWithBestScore();
                    break;
            
                case "GameStartBtn":
                    // Hides the header, logo and bottom buttons before either loading the scene or
                    // showing the level chooser.
                    GameObject.Find("AnchorTopLeft/OffSet").SetActive(false);
                    GameObject.Find("Title").SetActive(false);
                    GameObject.Find("Bottom Left").SetActive(false);
                    
                    // A missing "currCheckPt" (read as -1) loads MainScene directly; any saved
                    // value instead slides the level chooser to Y 0, which offers Restart and
                    // Continue.
                    if(PlayerPrefs.GetInt("currCheckPt", -1) == -1)
                    {
                        FadeManager.Instance.LoadLevel("MainScene", 0.25f, false);
                        
                    }
                    else
                    {
                        ChooseLevel.transform.setLocalPositionY(0); 
                    }
                    break;

                case "Restart":
                    // Restart wipes every PlayerPrefs key, including volumeOff and currCheckPt,
                    // then writes bestTime back. If none was stored, -1 is written.
                    float bestTime = PlayerPrefs.GetFloat("bestTime", -1f);

                    PlayerPrefs.DeleteAll();
                    PlayerPrefs.SetFloat("bestTime", bestTime);
                    

                    FadeManager.Instance.LoadLevel("MainScene", 0.25f, false);
                    break;
                
                case "Continue":
                    
                    // Continue loads the scene and leaves the saved prefs as they are.
                    FadeManager.Instance.LoadLevel("MainScene", 0.25f, false);
                    break;

                case "HowTo":
                    howToTransform.setLocalPositionY(2000);
                    BgHowToTransform.setLocalPositionY(2000);
                    break;

                case "VolumeBtn":
                    onSetVolume();
                    break;

                default:
                    
                    break;
            }
            
            
        }
    }
    /// <summary>
    /// Updateメソッド
    /// </summary>
    void Update()
    {

    }


}
