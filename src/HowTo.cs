/*
 * Drives the start of a play session: shortly after the scene loads it freezes time and makes this
 * object tappable. A tap moves the object off-screen and starts PauseMenu's ready/go animation,
 * which calls startGame when it finishes. startGame restores time and enables the Pause and
 * showMap colliders. On the first start only, it also flashes the current floor number.
 * showPauseMenu moves this object back on-screen and freezes time again.
 */
using UnityEngine;
using System.Collections;

public class HowTo : MonoBehaviour
{
    private Transform thisTransform;
    /*-------------------------------------------*/

    // フェードインスクリプト
    private FadeManager fadeManager;
    //PauseMenuSpr追加
    private PauseMenu pauseMenu;

    /*-------------------------------------------*/
    public bool gameBegin;
    /*--------------------------------------------*/
    public GameObject FloorNb; 
    private float timer;
    private GameObject PauseObj;
    private GameObject showMap;
    /*--------------------------------------------*/
    public bool PauseGame {
        get {
            return pauseGame;
        }
        set {
            pauseGame = value;
        }
    }
    private bool pauseGame = true;
    private bool once = true;

    public bool GameBegin {
        get {
            return gameBegin;
        }
        set {
            gameBegin = value;
        }
    }

    void Awake()
    {
        thisTransform = gameObject.GetComponent<Transform> ();

        /*-------------------------------------------*/
        fadeManager = FindObjectOfType (typeof(FadeManager)) as FadeManager;
        /*-------------------------------------------*/

        //PauseMenuSpr追加
        pauseMenu = GameObject.Find ("Manager").GetComponent<PauseMenu> ();
        PauseObj = GameObject.Find("Pause");
        showMap = GameObject.Find ("showMap").gameObject;
        thisTransform.setLocalPositionX (0);
        gameBegin = false;

    }

    // Use this for initialization
    void Start()
    {
    }

    // タップ時の処理
    void OnPress (bool isDown)
    {
        if (isDown) {
            // x -1000 moves this object out of view while keeping its y and z. The coroutine runs
            // on this component but steps on PauseMenu's real-time delta, so it plays while
            // Time.timeScale is still 0.
            thisTransform.localPosition = new Vector3 (-1000f, thisTransform.localPosition.y, thisTransform.localPosition.z);
            StartCoroutine(pauseMenu.readyGoAnimation());
        }
    }

    private IEnumerator displayLevl(){
        FloorNb.transform.parent.gameObject.SetActive (true);
        FloorNb.SetActive (true);
        UISprite floorNbUISprite = FloorNb.GetComponent<UISprite> ();
        floorNbUISprite.spriteName = "main_num_"+liftMovement.currFloor;
        floorNbUISprite.MakePixelPerfect ();
        GameObject floorNbZero = FloorNb.transform.GetChild (0).gameObject;
        // Example: floor 7 shows main_num_7 with the child hidden, while floor 10 or above shows
        // main_num_1 with the child object held in floorNbZero enabled beside it.
        if (liftMovement.currFloor <= 9) {
            floorNbZero.SetActive (false);
        } else {
            floorNbZero.SetActive (true);
            floorNbUISprite.spriteName = "main_num_1";
            floorNbUISprite.MakePixelPerfect ();
        }



        // WaitForSeconds counts scaled time; startGame sets timeScale to 1 before starting this
        // coroutine, so the 1.5 second display does end.
        yield return new WaitForSeconds(1.5f);
        FloorNb.transform.parent.gameObject.SetActive (false);
        FloorNb.SetActive (false);
        if (liftMovement.currFloor == 10) {
            floorNbZero.SetActive(false);
        }

    }

    public void startGame ()
    {
        Debug.Log ("In START GAME");
        pauseTime (false);
        pauseGame = false;
        PauseObj.collider.enabled = true;
        showMap.collider.enabled = true;
        // gameBegin makes only the first startGame show the floor number; later calls just resume
        // time and buttons.
        if (!gameBegin) {
            gameBegin = true;
            StartCoroutine (displayLevl ());
        }
    }

    public void showPauseMenu ()
    {
        thisTransform.setLocalPositionX (0);
        pauseTime (true);
        pauseGame = true;
    }

    private void pauseTime (bool stop)
    {
        if (stop) {
            Time.timeScale = 0f;
        } else {
            Time.timeScale = 1f;
            GameObject.Find("Sphere").GetComponent<Score>().IsStarted = true;

        }
    }

    void Update ()
    {
        // The timer counts only until 0.25 s pass, then once is cleared, so freezing time and
        // enabling the collider happen a single time.
        if (once) {
            timer += Time.deltaTime;
        }
        if (timer > .25f) {
            this.collider.enabled = true;
            timer = 0f;
            pauseTime (true);
            once = false;
        }
    }
}
