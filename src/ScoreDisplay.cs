/*
 * Shows the result screen. Awake reads the last run's time ("finalTime") and the best time
 * ("bestTime") from PlayerPrefs, formats both and turns on the game-over or clear background.
 * Start fills the labels. On a clear, a short coroutine checks for a new record, shows the
 * new-record sprite and saves the best time back. A stored time of -1 means game over, and a best
 * time of -1 means there is no best yet.
 */
using UnityEngine;
using System.Collections;

public class ScoreDisplay : MonoBehaviour {
    private UILabel currentScoreLabel;  // 前回のスコアを保存するラベル
    private UILabel bestScoreLabel;		// 最高スコアを保存するラベル
    private UISprite newRecord;    // new Record画像を表示する
    private UISprite newRecordForIPad;  // new Record画像を表示する(iPad用)
    public GameObject gameOverBg;  // GameOver画面
    public GameObject gameClearBg;  // GameClear画面

    private string bestScoreString; // 最高スコア(minまで含まれる)
    private string currentScoreString;  // 前回のスコア(minまで含まれる)
    private float currentScore;     // 前回のスコア
    private float bestScore;    // 最高スコア

    private float aspect;  // iPadと通常のモニター画面を判別するための変数

    private string formatedTimeString(float input)
    {
        int min = Mathf.FloorToInt(input / 60.0f);
        int sec = Mathf.FloorToInt(input - min * 60.0f);
        string minString = min < 10 ? "0" + min.ToString() : min.ToString();
        minString += ":";
        minString += sec < 10 ? "0" + sec.ToString() : sec.ToString();
        return minString;
    }

    private void Awake()
    {
        // iPedとそれ以外を判別
        // screenスペクト1.6のときは、Width1440, Height900
        // screenスペクト1.7(iPhone)のときは、Width1920, Height1080
        aspect = (float)Screen.width / Screen.height;   // Screenの横縦比を求める
        // Width over height, times 100, rounded: 1440×900 gives 160 and 1920×1080 gives 178.
        aspect = Mathf.Round(aspect * 100);

        currentScoreLabel = this.GetComponent<UILabel>();
        currentScore = PlayerPrefs.GetFloat("finalTime", 0.0f);
        currentScoreString = formatedTimeString(currentScore);
        bestScoreLabel = GameObject.Find("ScoreBest").GetComponent<UILabel>();
        // The value is -1 when no best has been stored. The formatted string is displayed only
        // when the value differs from -1.
        bestScore = PlayerPrefs.GetFloat("bestTime",-1.0f);
        bestScoreString = formatedTimeString(bestScore);
        newRecord = GameObject.Find("NewRecord").GetComponent<UISprite>();
        newRecordForIPad = GameObject.Find("NewRecordForIPad").GetComponent<UISprite>();
        newRecord.enabled = false;
        newRecordForIPad.enabled = false;
        
        if (currentScore == -1.0f)
        {
            Debug.Log("Game Over");
            // Modify background
            gameOverBg.SetActive(true);
            currentScoreLabel.enabled = false;
        }
        else
        {
            gameClearBg.SetActive(true);
            Debug.Log("Congratulation");
        }
    }

		private void Start(){
				modifyLabel();
		}

    private IEnumerator increaseCurrentScore()
    {
        // For the first 0.1 seconds the best label shows the stored best, or "No Best Score".
        yield return new WaitForSeconds(0.1f);
        currentScoreLabel.text = currentScoreString + "s";
        // A lower time is better, so a faster clear or the first clear becomes the best, and the
        // best is saved whether or not it changed. For example, 95 s against a best of 110 s
        // becomes the new best.
        if (bestScore > currentScore || bestScore == -1.0f)
        {
            Debug.Log("Modify Best Score");
            bestScoreString = currentScoreString;
            bestScore = currentScore;
            // An aspect value of 75 or more, meaning a width at least 0.75 of the height, selects
            // the iPad sprite.
            if (aspect >= 75)
            {
                newRecordForIPad.enabled = true;
                newRecordForIPad.animation.Play();
            }
            else
            {
                newRecord.enabled = true;
                newRecord.animation.Play();
            }
        }
        bestScoreLabel.text = "Best  " + bestScoreString + "s";
        PlayerPrefs.SetFloat("bestTime",bestScore);
        PlayerPrefs.Save();
    }

    private void modifyLabel()
    {
        if (currentScore != -1.0f)
        {
            // クリアした場合
            currentScoreLabel.text = currentScoreString + "s";
            bestScoreLabel.text = bestScore != -1.0f ? "Best  " + bestScoreString + "s" : "No Best Score";
            // Only a clear starts the record check, so a game over never touches the saved best.
            StartCoroutine(increaseCurrentScore());
        }
        else
        {
            // ゲームオーバーになった場合
            currentScoreLabel.text = "Game Over";
            if (bestScore != -1.0f)
            {
                bestScoreLabel.text = "Best  " + bestScoreString + "s";
            }
            else
            {
                bestScoreLabel.text = "No Best Score";
            }
        }
    }

    private void Update()
    {

    }
}
