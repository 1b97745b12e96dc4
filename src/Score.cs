/*
 * Runs the per-checkpoint countdown for a level. Start restores elapsed time and the checkpoint
 * index from PlayerPrefs and takes the limit from a table. Update drains time each frame, refills
 * it while InRecharge is set, and redraws the label and bar. setNewRemainingTimeNumber resets the
 * countdown to a checkpoint's full limit. When time drops below zero, it stores -1 under
 * "finalTime", plays the game-over sequence once and loads the Ending scene.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour
{
    private float elapsedTime;		                // finish time
    private float timeRemaining;		                // remaining time
    public UILabel scoreLabel;			                // remaining time display
    public GameObject lifeSprite;		                // display the remaining time using lifebar
	public checkPointCollision checkPointCollisionScript;
	public checkPointCollision checkPointCollisionScriptlvl4;
    private GameOverAnimation gameOverAnimation;		// call game over anim
    private SoundManager soundManager;
    private GameObject joystick;
    private UISprite uiSpriteJoystick;
    private bool hadPlayedGameOverAnim;
    private int currCheckpt;  // 現在のチェックポイントを取得
    /// <summary>
    /// Limit in seconds for each checkpoint index from 0 to 16. Every index used with it, including
    /// the stored currCheckPt, must fall in that range or the lookup throws.
    /// </summary>
    private float[] finalTime = new float[17];  // 制限時間

    private bool inRecharge;    // チェックポイント判定
    private bool finishGame;
    private bool isStarted;
    public GameObject camFollow;
    public GameObject mapCam;

    public bool FinishGame
    {
        get { return finishGame; }
        set { finishGame = value; }
    }
    public float ElapsedTime
    {
        get { return elapsedTime; }
    }
    public float TimeRemaining
    {
        get { return timeRemaining; }
        set { timeRemaining = value; }
    }

    public bool IsStarted
    {
        get { return isStarted; }
        set { isStarted = value; }
    }

    public bool InRecharge
    {
        get { return inRecharge; }
        set { inRecharge = value; }
    }

    /// <summary>
    /// Splits seconds into zero-padded minutes and seconds and drops fractions: 125.7 gives min 2
    /// and sec 5, so "02:05".
    /// </summary>
    private string formatedTimeString(float input)
    {
        int min = Mathf.FloorToInt(input / 60.0f);
        int sec = Mathf.FloorToInt(input - min * 60.0f);
        string minString = min < 10 ? "0" + min.ToString() : min.ToString();
        minString += ":";
        minString += sec < 10 ? "0" + sec.ToString() : sec.ToString();
        return minString;
    }

    private void Start()
    {
        // Set every checkpoint time
        finalTime[0] = 120.0f;
        finalTime[1] = 80.0f;
        finalTime[2] = 80.0f;
        finalTime[3] = 70.0f;
        finalTime[4] = 90.0f;
        finalTime[5] = 70.0f;
        finalTime[6] = 90.0f;
        finalTime[7] = 90.0f;
        finalTime[8] = 80.0f;
        finalTime[9] = 80.0f;
        finalTime[10] = 70.0f;
        finalTime[11] = 70.0f;
        finalTime[12] = 70.0f;
        finalTime[13] = 50.0f;
		finalTime [14] = 50.0f;
		finalTime [15] = 60.0f;
		finalTime [16] = 60.0f;

        // Both values persist in PlayerPrefs, so a reloaded scene resumes from the saved
        // checkpoint. Missing keys fall back to zero, which means the first checkpoint and 120 s.
        elapsedTime = PlayerPrefs.GetFloat("elapsedTime",0.0f);
        currCheckpt = PlayerPrefs.GetInt("currCheckPt", 0);
        gameOverAnimation = GameObject.Find("Manager").GetComponent<GameOverAnimation>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        joystick = GameObject.Find("JoyStick");
        uiSpriteJoystick = GameObject.Find("Sprite").GetComponent<UISprite>();
        timeRemaining = finalTime[currCheckpt];  // 残り時間を設定
        inRecharge = false;
        hadPlayedGameOverAnim = false;
        finishGame = false;
    }
    private void Awake(){
        // Awake runs before Start, so the countdown stays frozen until IsStarted is set to true.
        isStarted = false;
    }

    public void setNewRemainingTimeNumber(int checkPtNumber){  // チャックポイントを通過したときに呼ばれる
        timeRemaining = finalTime[checkPtNumber];
        currCheckpt = checkPtNumber;
        // Label and bar are reset to full, for example "50/50" with scale 1 for checkpoint 13.
        scoreLabel.text = timeRemaining.ToString() + "/" + timeRemaining.ToString();
        lifeSprite.transform.setLocalScaleX(1.0f);
    }

    private IEnumerator playGameOverAnim()
    {
		if(!camFollow.gameObject.activeSelf)
			if(!mapCam.gameObject.activeSelf)
				this.gameObject.GetComponentInChildren<FirstPersonController>().GameOver = true;

        soundManager.playSound(soundName.SE_Time_Over);
        gameOverAnimation.gameOverAnim();
        yield return new WaitForSeconds(2.0f);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Ending", 0.25f,true);
        // Removes only this component, so Update no longer runs after the scene load is requested.
        Destroy(this);
    }

    private void Update()
    {
        if(timeRemaining >= 0.0f)
        {
            // Time runs unless both checkpoint scripts report IsTriggered, and only while not
            // recharging, not finished and started.
            if((!checkPointCollisionScript.IsTriggered || !checkPointCollisionScriptlvl4.IsTriggered)){
                if (!inRecharge && !finishGame && isStarted)    // チェックポイントを通過していない
                {
                    float delta_time = Time.deltaTime;
                    elapsedTime += delta_time;
                    timeRemaining -= delta_time;
                }
            }
            if (inRecharge)    // チェックポイントを通過時の回転演出
            {
            	uiSpriteJoystick.transform.addLocalEulerAnglesY(Time.deltaTime * 50);
				// The refill runs at four times real time and also takes time back off
				// elapsedTime. It stops on the first frame that the remaining time reaches the
				// limit.
				if(timeRemaining < finalTime[currCheckpt]){  // 制限時刻以下ならば
					float delta_time = Time.deltaTime;
					elapsedTime -= 4f * delta_time;
					timeRemaining += 4f * delta_time;
				}
            }
            // With 79.6 s left of an 80 s limit, the label reads "79/80" and the bar's x scale is
            // 0.995.
            scoreLabel.text = Mathf.FloorToInt(timeRemaining).ToString() + "/" + finalTime[currCheckpt].ToString();  //制限時刻をMatrhf.FloorToIntで切り捨て
            lifeSprite.transform.setLocalScaleX(timeRemaining / finalTime[currCheckpt]);
        }
        else
        { 
            if(!hadPlayedGameOverAnim)
            {
                scoreLabel.text = "0";
                lifeSprite.transform.setLocalScaleX(0);
                // -1 is the game-over marker that the result screen checks in place of a time.
                PlayerPrefs.SetFloat("finalTime", -1f);
                PlayerPrefs.Save();
                // timeRemaining stays negative on later frames, so this flag keeps the coroutine
                // from starting again.
                hadPlayedGameOverAnim = true;
                StartCoroutine(playGameOverAnim());
            } 
        }
    }

    private void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
    }

    private void resetPref()
    {
        PlayerPrefs.DeleteAll();
    }
}
