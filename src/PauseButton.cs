/*
 * Handles presses for several UI buttons through one script, branching on the pressed object's
 * name. Pause opens the pause menu and stops time, showMap toggles between the player camera and
 * an overhead map camera, Play resumes, and Home and ReplayStart load scenes after a short delay.
 * Pause and showMap start with their colliders off, and HowTo.startGame turns them back on when
 * play begins. An enter sound plays on each press when a SoundManager exists and at most one touch
 * is down.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pause ボタン関連のスクリプト
/// </summary>
public class PauseButton : MonoBehaviour
{
    private AdManager AdManagerScript;
    private PauseMenu PauseMenuScript;
    //change
    private SoundManager soundManager;
    public GameObject mapCam;
    public GameObject sphere;
    private GameObject pauseButton;
    private FirstPersonController firstPersonController;
    private GameObject playerImageInMap;
    public GameObject PlayerDirection;
    private GameObject mainCam;
    private UISprite joystick;
    private bool showingMap;
    //change
    public GameObject FloorNb;
    /// <summary>
    /// Places and turns the map arrow. Vector3.Angle gives an unsigned 0 to 180 degree angle from
    /// world forward, so the dot with world left chooses the sign. For a direction of
    /// Vector3.right, the angle is 90 and the dot is -1, so the start rotation turns by -90 degrees
    /// about z. The arrow sits 0.55 units ahead of the sphere, with y forced to 12.
    /// </summary>
    private void setDirectionImage()
    {
        PlayerDirection.renderer.enabled = true;
        Quaternion rotation = PlayerDirection.transform.rotation;
        Vector3 playerDirection = firstPersonController.CurrForward;
        rotation = firstPersonController.DirectionStartRotation;
        float angle = Vector3.Angle(Vector3.forward,playerDirection);
        float dot = Vector3.Dot(playerDirection,-1*Vector3.right);
        if(dot < 0) {
            rotation *= Quaternion.AngleAxis(angle*-1,Vector3.forward);
            
        } else {
            rotation *= Quaternion.AngleAxis(angle,Vector3.forward);
            
        }
        PlayerDirection.transform.rotation = rotation;
        PlayerDirection.transform.position = sphere.transform.position + 0.55f*playerDirection;
        Vector3 pos = PlayerDirection.transform.position;
        pos.y = 12;
        PlayerDirection.transform.position = pos;
    }
    private IEnumerator stopMainCam()
    {
        // The camera swap runs only after the current frame has been rendered.
        yield return new WaitForEndOfFrame();
        //change
        FloorNb.SetActive (true);
        playerImageInMap.transform.position = sphere.transform.position;
        playerImageInMap.transform.setLocalPositionY(12);
        playerImageInMap.renderer.enabled = true;
        setDirectionImage();
        mapCam.SetActive(true);
        mainCam.SetActive(false);

    }
    void Awake()
    {        
        if (GameObject.Find ("SoundManager") != null) {
            soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
        }

		PauseMenuScript = GameObject.Find ("Manager").GetComponent<PauseMenu> ();
		// Camera.main only finds an active camera, so the main camera is cached here so it can be
		// reactivated after the map view turns it off.
		mainCam = Camera.main.gameObject;
        joystick = GameObject.Find("Sprite").GetComponent<UISprite>();
        pauseButton = GameObject.Find("Pause");
        showingMap = false;
    }
	void Start () {

        if (gameObject.name == "Pause")
        {
            this.gameObject.collider.enabled = false;

        }
        if (gameObject.name == "showMap")
        {
            this.gameObject.collider.enabled = false;

        }
        firstPersonController =GameObject.Find("Sphere").GetComponentInChildren<FirstPersonController>();
        playerImageInMap = GameObject.Find("playerImageMap");
    }
    private IEnumerator soundFinishPlaying (float waitTime, int currState) {

        yield return new WaitForSeconds(waitTime);

        // State 1 loads Title and state 3 reloads MainScene; any other value loads nothing.
        switch (currState) {
            case 1:
                Debug.Log("HOME");
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.25f, true);
                break;
            case 3:
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("MainScene", 0.25f, true);
                break;
        }
        yield return null;
    }
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            // No sound plays while two or more touches are down.
            if (soundManager != null && EasyTouch.GetTouchCount() <= 1) {
                soundManager.playSound(soundName.SE_Enter);
            }
            switch (gameObject.name)
            {
                case "Pause":
                    PauseMenuScript.ShowPauseMenu();
                    // Time stops after the menu is shown; the Play case restores it.
                    Time.timeScale = 0;
                    break;

                case "showMap":
                    if (EasyTouch.GetTouchCount() > 1)
                    {
                        break;

                    }
                    // showingMap records which view is active, so each press flips between the map
                    // view and the player view.
                    if (!showingMap)
                    {
                        joystick.enabled = false;
                        pauseButton.SetActive(false);
                        StartCoroutine(stopMainCam());
                        showingMap = true;

                        //FloorNb表示
                        FloorNb.transform.parent.gameObject.SetActive (true);
                        FloorNb.SetActive (true);
                        UISprite floorNbUISprite = FloorNb.GetComponent<UISprite> ();
                        floorNbUISprite.spriteName = "main_num_"+liftMovement.currFloor;
                        floorNbUISprite.MakePixelPerfect ();
                        GameObject floorNbZero = FloorNb.transform.GetChild (0).gameObject;
                        // This is the same floor display as HowTo.displayLevl, with floors above 9
                        // showing main_num_1 plus the child object, but here it stays until the
                        // map is closed.
                        if (liftMovement.currFloor <= 9) {
                            floorNbZero.SetActive (false);
                        } else {
                            floorNbZero.SetActive (true);
                            floorNbUISprite.spriteName = "main_num_1";
                            floorNbUISprite.MakePixelPerfect ();
                        }
                    }
                    else
                    {
                        PlayerDirection.renderer.enabled = false;
                        joystick.enabled = true;
                        pauseButton.SetActive(true);
                        playerImageInMap.renderer.enabled = false;
                        mainCam.SetActive(true);
                        mapCam.SetActive(false);
                        FloorNb.SetActive (false); 
                        FloorNb.transform.parent.gameObject.SetActive (false); 
                        showingMap = false;
                    }

                    break;

                case "Home":
                    // Time must run again first, because soundFinishPlaying waits with
                    // WaitForSeconds, which does not advance while timeScale is 0.
                    Time.timeScale = 1;
				//change
				StartCoroutine (soundFinishPlaying(0.3f,1));
                    break;
                case "Play":
                    // timeScale is restored before HidePauseMenu because its 0.3 second wait
                    // before re-enabling EasyTouch uses scaled time.
                    Time.timeScale = 1;
                    PauseMenuScript.HidePauseMenu();
                    break;
                case "ReplayStart":
                    Time.timeScale = 1;
				//change
				StartCoroutine (soundFinishPlaying(0.3f,3));
                    break;
            }
        }
    }

    void Update()
    {

    }


}
