/*
 * Lays out the title screen for the current panel size. Awake caches the rounded aspect ratio, the
 * button transforms, the logo sprite and the sound manager. Start copies the panel size that
 * SetUIRoot published, spreads the four bottom icons evenly, and stretches the logo, the three
 * full-screen backgrounds and their repeating strips. onSetVolume flips the "volumeOff" flag
 * stored in PlayerPrefs and tells the sound manager. The layout runs once only.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// タイトルのUIを管理するスクリプト
/// </summary>
public class Title : MonoBehaviour {

    /// <summary>
    /// サウンドマネージャ
    /// </summary>
    SoundManager soundManagerScript;

    //================================================================================
    // Transform
    //================================================================================
    /// <summary>
    /// 上部のヘッダーボタン全体のTransform
    /// </summary>
    private Transform headerBtnGrpTransform;

    /// <summary>
    /// ゲームスタートボタンのTransform
    /// </summary>
    private Transform gameStartBtnTransform;

    /// <summary>
    /// ランキングボタンのTransform
    /// </summary>
    private Transform rankingBtnTransform;

    /// <summary>
    /// エクスクラメーションマークのボタンのTransform
    /// </summary>
    private Transform exclamationBtnTransform;

    /// <summary>
    /// ゴディアボタンのTransform
    /// </summary>
    private Transform norvetroBtnTransform;
    //================================================================================

    //================================================================================
    // UISprite
    //================================================================================
    /// <summary>
    /// 黒色背景のUIスプライト
    /// </summary>
    UISprite BgBlackUISprite;

    /// <summary>
    /// タイトルロゴ用のUIスプライト
    /// </summary>
    UISprite titleUISprite;
    //================================================================================

    //================================================================================
    // 画面関係変数
    //================================================================================
    /// <summary>
    /// 端末のアスペクト比
    /// </summary>
    private float aspect;

    /// <summary>
    /// 調べて端末の高さの値を持つ変数
    /// </summary>
    private int heightValue;

    /// <summary>
    /// UIRootのパネルの横幅
    /// </summary>
    private float panelWidth;

    /// <summary>
    /// UIRootのパネルの縦幅
    /// </summary>
    private float panelHeight;
    //================================================================================

    /// <summary>
    /// 時間の文字列を整形する関数
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    string formatedTimeString(float input) {

        int sec;
        // Splits seconds into whole minutes and leftover whole seconds, each padded to two digits:
        // 125.7 gives min 2 and sec 5, so "02:05". Minutes of 100 or more print all their digits.
        int min = Mathf.FloorToInt(input / 60);
        sec = Mathf.FloorToInt(input - min * 60);

        string oString;

        oString = (min < 10) ? "0" + min.ToString() : min.ToString();
        oString += ":";
        oString += (sec < 10) ? "0" + sec.ToString() : sec.ToString();

        return oString;
    }

    /// <summary>
    /// GameObjectやComponentを取得するメソッド群を実行
    /// </summary>
    void Awake() {

        aspect = (float)Screen.width / Screen.height; //アスペクト比を調べる処理
        aspect = Mathf.Round(aspect * 100);

        getTransform();

        BgBlackUISprite = GameObject.Find("BgBlack").GetComponent<UISprite>();
        titleUISprite = GameObject.Find("Title").GetComponent<UISprite>();
        soundManagerScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }
	
	/// <summary>
    /// Startメソッド
	/// </summary>
	void Start () {
        Debug.Log("CALLED");

        // SetUIRoot fills these in its Awake, and Unity runs the Awake of objects present at load
        // before any Start.
        panelWidth = SetUIRoot.UIPanelWidth;
        panelHeight = SetUIRoot.UIPanelHeight;

        // Both layout steps read panelWidth or panelHeight, so they must come after the two
        // assignments above.
        setPosXBottomIcons();
        setBgLayout();
    }

    /// <summary>
    /// UIのTransformを取得
    /// </summary>
    void getTransform() {

        // A name with a slash makes Find look up the child OffSet under AnchorTopLeft.
        headerBtnGrpTransform = GameObject.Find("AnchorTopLeft/OffSet").GetComponent<Transform>();

        norvetroBtnTransform = GameObject.Find("NorvetroBtn").GetComponent<Transform>();
        gameStartBtnTransform = GameObject.Find("GameStartBtn").GetComponent<Transform>();
        exclamationBtnTransform = GameObject.Find("ExclamationBtn").GetComponent<Transform>();
        rankingBtnTransform = GameObject.Find("RankingBtn").GetComponent<Transform>();

    }

    /// <summary>
    /// 下部のアイコンのX位置を調整
    /// </summary>
    void setPosXBottomIcons() {

        // The panel is split into four equal slots inside a margin of one sixteenth of its width
        // on each side. A width of 640 gives a padding of 40, a usable area of 560 and slots of
        // 140.
        float padding = panelWidth / 16;

        float usefulArea = SetUIRoot.UIPanelWidth - (padding * 2);

        float eachGap = usefulArea / 4;

        List<Transform> iconsTransformsList = new List<Transform>();
        iconsTransformsList.Add(norvetroBtnTransform);
        iconsTransformsList.Add(gameStartBtnTransform);
        iconsTransformsList.Add(exclamationBtnTransform);
        iconsTransformsList.Add(rankingBtnTransform);
        
        // All four icons are centered as if they had the first icon's width. With a width of 100
        // the offset is 20, and the loop places the icons at 60, 200, 340 and 480.
        float baseIconDistance = (eachGap - iconsTransformsList[0].GetComponent<UISprite>().width) / 2;

        for (int i = 0; i < iconsTransformsList.Count; i++)
        {
            float adjIconPos = padding + baseIconDistance + (eachGap * i);

            iconsTransformsList[i].setLocalPositionX(adjIconPos);
            
        }

    }

    void setBgLayout()
    {
        float addition = 10;
        float reScaleY;
        int defaultWidth;

        const float logoAspect = 1.987f;

        // The width overshoots the panel by 10 on each side, so 640 gives 660. The logo keeps the
        // ratio logoAspect, so 660 wide gives 332 high.
        defaultWidth =(int)(panelWidth + (addition * 2));
        titleUISprite.SetDimensions(defaultWidth, (int)(defaultWidth / logoAspect));

        List<UISprite> resizeTargets = new List<UISprite>();
        // These full-screen backgrounds take the logo's widened width and are 10 taller than the
        // panel.
        resizeTargets.Add(GameObject.Find("BgBlack").GetComponent<UISprite>());
        resizeTargets.Add(GameObject.Find("BgHowTo").GetComponent<UISprite>());
        resizeTargets.Add(GameObject.Find("BgLoading").GetComponent<UISprite>());

        for (int i = 0; i < resizeTargets.Count; i++)
        {
            resizeTargets[i].width = defaultWidth;
            resizeTargets[i].height = (int)(panelHeight + addition);
            
        }
        // Half of this value, negated, puts each strip at the panel's bottom edge: a height of
        // 1136 becomes 1146, so Y is -573.
        reScaleY = (int)(panelHeight + addition);

        const float repetitionSize = 1.38f;
        List<Transform> repetition = new List<Transform>();
        repetition.Add(GameObject.Find("Center/Bg").transform);
        repetition.Add(GameObject.Find("BgHowTo/Bg").transform);
        repetition.Add(GameObject.Find("BgLoading/Bg").transform);
        
        for (int i = 0; i < repetition.Count; i++)
        {
            repetition[i].setLocalPositionY((reScaleY  /2) * -1);
            repetition[i].GetComponent<UISprite>().width = defaultWidth;
            // Each strip keeps a width-to-height ratio of 1.38: 660 wide gives 478 high, and its
            // first child is placed 478 above the strip's origin.
            repetition[i].GetComponent<UISprite>().height = (int)(defaultWidth / repetitionSize);

            int childHeight = (int)(defaultWidth / repetitionSize);
            repetition[i].transform.GetChild(0).setLocalPositionY(childHeight);
            
            // On ratios of 56 or less, such as 640x1136, each strip's first child is raised by a
            // sixth of the height of the first strip's child. The height is read from
            // repetition[0] for every i.
            if(SetUIRoot.Aspect <= 56)
            {
                int subtraction = (repetition[0].transform.GetChild(0).GetComponent<UISprite>().height) / 6;
                repetition[i].transform.GetChild(0).addLocalPositionY(subtraction);
            }

            
        }

    }

    /// <summary>
    /// 上部ヘッダーボタンのY位置を調整
    /// </summary>
    void setPosYHeaderButton()
    {
        if (aspect >= 75)
        {
            headerBtnGrpTransform.setLocalPositionY(-95);
        }
    }

    /// <summary>
    /// 下部ボタンのY位置を調整
    /// </summary>
    void setPosYButton()
    {
        Transform PosYTransform = GameObject.Find("Bottom Left/OffSet").GetComponent<Transform>();        
        PosYTransform.setLocalPositionY(153);
    }

    /// <summary>
    /// サウンド音量のボタンを押したときの処理
    /// </summary>
    public void onSetVolume()
    {
        // A missing key reads as "false", meaning sound on, so the first press mutes and stores
        // "true". Save writes the change to disk at once.
        if (String.Equals(PlayerPrefs.GetString("volumeOff", "false"), "false", StringComparison.Ordinal))
        {
            soundManagerScript.volumeOnOff(false);
            PlayerPrefs.SetString("volumeOff", "true");

        }
        else
        {
            soundManagerScript.volumeOnOff(true);
            PlayerPrefs.SetString("volumeOff", "false");
        }

        PlayerPrefs.Save();

    }

    /// <summary>
    /// Updateメソッド
    /// </summary>
    void Update() {

    }
}
