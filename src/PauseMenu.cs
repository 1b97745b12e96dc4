/*
 * Runs the ready/go intro animation and moves the pause menu group in and out. readyGoAnimation
 * steps its sprite frames on the deltaTime measured in Update and calls HowTo.startGame when it
 * ends. ShowPauseMenu disables EasyTouch input, and HidePauseMenu re-enables it after a short
 * delay.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
    private EasyTouch EasyTouchScript;
    private UICamera UICameraScript;
    private Transform pauseGrpTransform;
    private float resetPosX = 2000f;
    private float aspect;

    private UISprite readySprite;
    private UISprite goAnimationSprite;

    //readyanim追加
    private float previousTimeSinceStartup;
    private float deltaTime;
    private string readyPrefix = "main_gameimage_effect/ef_ready_0";
    private string goPrefix = "main_gameimage_effect/ef_go";
    private string gameOverPrefix = "main_gameimage_effect/ef_gameover_0";

    void Awake()
    {
        Application.targetFrameRate = 60;
        //readyanim追加
        previousTimeSinceStartup = Time.realtimeSinceStartup;
        aspect = Screen.width / (float)Screen.height;
        // Screen aspect times 100, rounded: 1920 by 1080 gives 1.7777 and then 178.
        aspect = Mathf.Round(aspect * 100);
        EasyTouchScript = GameObject.Find("EasyTouch").GetComponent<EasyTouch>();
        pauseGrpTransform = GameObject.Find("PauseGrp").GetComponent<Transform>();
        initializeAnimation();
    }

    void Start()
    {

    }

    private void initializeAnimation()
    {
        //-------------------------------------------
        readySprite = GameObject.Find("ReadyAnimation").GetComponent<UISprite>();
        goAnimationSprite = GameObject.Find("GoAnimation").GetComponent<UISprite>();
        readySprite.enabled = false;
        goAnimationSprite.enabled = false;

    }
    /// <summary>
    /// Ready frames advance once more than 0.5/12 seconds (about 0.042) has built up, counting 2
    /// through 12. Names take two zeros below 10, as in ef_ready_002, and one zero from 10, as in
    /// ef_ready_010. The last frame then holds for 0.5 seconds.
    /// </summary>
    public IEnumerator readyGoAnimation()
    {
        //最初の画像に
        readySprite.spriteName = "ef_ready_001";
        goAnimationSprite.spriteName = "ef_go1_001";
        readySprite.enabled = true;
        int readySpriteNum = 12;
        float animTime = 0.5f;
        float interval = 0f;
        int count = 1;
        while (count < readySpriteNum)
        {
            interval += deltaTime;
            if (interval > (animTime/readySpriteNum))
            {
                count++;
                string path;
                if(count >= 10) {
                    path = "ef_ready_0";
                }
                else {
                    path = ("ef_ready_00");
                    
                }
                readySprite.spriteName  = path+count.ToString();
                readySprite.MakePixelPerfect();
                interval = 0f;
            }
            yield return null;
        }
        float elapseTime = 0f;
        while (elapseTime < 0.5f)
        {
            elapseTime += deltaTime;
            yield return null;
        }
        readySprite.enabled = false;
        goAnimationSprite.enabled = true;
        interval = 0f;
        int GoSpriteNum = 14;
        count = 1;
        while (count < GoSpriteNum)
        {	
            interval += deltaTime;
		    if (count <= 7) {
		    	animTime = 0.6f;
		    } else {
		    	animTime = 0.5f;
		    }
            // Each frame lasts 0.6/14 (about 0.043 s) while count is 7 or less, and 0.5/14 (about
            // 0.036 s) after that.
            if (interval > (animTime/GoSpriteNum))
            {
                count++;
                // Counts 2 to 8 use ef_go1_00N, and counts 9 to 14 use ef_go2_00 with count minus
                // 8, so 9 gives ef_go2_001 and 14 gives ef_go2_006.
                if (count <= 8) {
                    goAnimationSprite.spriteName  = "ef_go1_00"+count.ToString();
                }
                else {
                    goAnimationSprite.spriteName  = "ef_go2_00"+(count-8).ToString();

                }
                goAnimationSprite.MakePixelPerfect();
                // Frame 8, the last ef_go1 image, is held for an extra 0.4 seconds before the
                // ef_go2 frames start.
                if (count == 8)
                {
                    elapseTime = 0f;
                    while (elapseTime < 0.4f)
                    {
                        elapseTime += deltaTime;
                        yield return null;
                    }
                }
                interval = 0f;
            }
            yield return null;
        }
	    goAnimationSprite.enabled = false;
        // Hands control back to HowTo, which resumes time and enables the gameplay buttons.
        GameObject.Find("HowTo").GetComponent<HowTo>().startGame();

    }

    void Update()
    {
        //readyanim追加
        float currRealTime = Time.realtimeSinceStartup;
        // Time.deltaTime is 0 while timeScale is 0, so this unscaled difference from
        // Time.realtimeSinceStartup is what lets the intro advance while paused.
        deltaTime = currRealTime - previousTimeSinceStartup;
        previousTimeSinceStartup = currRealTime;
    }

    public void ShowPauseMenu()
    {
        EasyTouchScript.enable = false;
        pauseGrpTransform.setLocalPositionX(0);
    }
    
    public void HidePauseMenu()
    {
        pauseGrpTransform.setLocalPositionX(resetPosX);
        // The delay counts scaled time, so it ends only once timeScale is above 0.
        StartCoroutine(wait(.3f));
    }
    private IEnumerator wait(float time)
    {
        yield return new WaitForSeconds(time);
        EasyTouchScript.enable = true;
    }

    
}
