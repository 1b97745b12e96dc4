/*
 * Plays a wall-opening cutscene on this camera. DoShake saves the current rotation, plays the door
 * sound and a wall animation, and arms a shake. Update jitters the rotation until the shake runs
 * out, then switches back to the main camera and joystick and sets FinishAnimation.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
    private bool shaking;		// Is Animation is playing
    private bool finishAnimation;	// Is Animation(wall movement) was finish
    private GameObject wallAnimCam; 	// Camera for wall movement
    private GameObject mainCam;
    public GameObject joystick;
    public GameObject wallMove; // Wall we are going to move
    public GameObject wallMove2; // If we have two wall
    private float shakeDecay;	// Camera shake
    private float shakeIntensityCopy;                 // 一時的な揺れの強さを格納: TemporaryStrength of shaking save
    private float shakeIntensity;			// The strength of shaking	
    private SoundManager soundManagerScript;
    private Vector3 OriginalPos;		// Camera position
    private Quaternion OriginalRot;		// Camera rotation

    public bool FinishAnimation
    {
        get { return finishAnimation; }
        set { finishAnimation = value; }
    }

    public float ShakeIntensity
    {
        get { return shakeIntensity; }
        set { shakeIntensity = value; }
    }

    private void Start()
    {
        shaking = false;
        shakeIntensityCopy = 0f;                            // シェイクを無効にする: Disable shaking
        shakeIntensity = 0.1f;                              // シェイクの強さ
        // Intensity drops by this amount each frame, so a 0.1 shake lasts about 100 frames
        // whatever the frame rate.
        shakeDecay = 0.001f;                                // シェイクの減衰量

        wallAnimCam = gameObject;
        mainCam = Camera.main.gameObject;
        finishAnimation = false;
        soundManagerScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    void Update()
    {
        if (shakeIntensityCopy > 0)
        {
            // Only the raw x component of the saved quaternion is offset. The offset is a random
            // amount up to the remaining intensity, scaled by ten times the frame time.
            transform.rotation = new Quaternion(
            OriginalRot.x + Random.Range(-shakeIntensityCopy, shakeIntensityCopy) * Time.deltaTime * 10,//Random.Range からランダムに選択
            OriginalRot.y,
            OriginalRot.z,
            OriginalRot.w);
            shakeIntensityCopy -= shakeDecay;
        }
        else if (shaking)
        {
            Debug.Log("END OF ANIM");
            // This object is the wall camera itself, so deactivating it also stops this Update.
            wallAnimCam.SetActive(false);
            joystick.GetComponent<UISprite>().enabled = true;
            mainCam.SetActive(true);
            shaking = false;
            finishAnimation = true;
        }
    }

    public void DoShake(int numberWall)
    {
        shaking = true;
        finishAnimation = false;
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;
        shakeIntensityCopy = shakeIntensity;
        soundManagerScript.playSound(soundName.SE_DoorOpen);
        // Only 1 and 2 start a wall animation; any other number still shakes the camera and plays
        // the sound.
        switch (numberWall)
        {
            case 1:
                Debug.Log("Play first anim");
                wallMove.GetComponent<Animation>().Play("moveWallAnim");
                break;

            case 2:
                Debug.Log("Play second anim");
                wallMove2.GetComponent<Animation>().Play("moveWall2Anim");
                break;
        }
    }
}
