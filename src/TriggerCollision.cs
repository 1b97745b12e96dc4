/*
 * Runs a wall trap with a countdown. The first Player collision switches to the wall camera, plays
 * its goToTarget animation and turns off the main camera at frame end. Once ShakeCamera sets
 * FinishAnimation, Update shows a timer and counts down from animDuration, then plays
 * moveWallAnim2 and resets. Remaining time is read from PlayerPrefs at Start, so a stored value
 * other than animDuration resumes mid-countdown without replaying the camera animation.
 */
using UnityEngine;
using System.Collections;

public class TriggerCollision : MonoBehaviour
{
    public GameObject wallAnimCam;
    public GameObject joystick;
    public GameObject mainCam;
    public GameObject wallMove;
    private Animation goToTarget;
    public float animDuration = 70.0f;

    private ShakeCamera shakeCamScript;

    bool isTriggered;
    bool timerLabelActive;

    public UILabel timerLabel;
    public GameObject timerObject;
    float remainingTime;

    public float RemainingTime
    {
        get { return remainingTime; }
    }

    public bool TimerLabelActive
    {
        get { return timerLabelActive; }
    }

    IEnumerator stopMainCam()
    {
        // Deactivation waits until the end of the current frame, after rendering, instead of
        // happening inside the collision callback.
        yield return new WaitForEndOfFrame();
        mainCam.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        goToTarget = wallAnimCam.GetComponent<Animation>();
        shakeCamScript = wallAnimCam.GetComponent<ShakeCamera>();

        // A missing key returns animDuration (70 by default), which the check below treats as not
        // yet triggered.
        remainingTime = PlayerPrefs.GetFloat("remainingTime", animDuration);
        timerLabelActive = false;

        // The floats are compared exactly, so only a stored value equal to animDuration counts as
        // a fresh start.
        if (remainingTime != animDuration)
        {
            isTriggered = true;
            shakeCamScript.FinishAnimation = true;
        }
        else
        {
            isTriggered = false;
        }
     
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // isTriggered keeps further collisions from restarting the trap while it runs or
            // counts down.
            if(!isTriggered)
            {
                mainCam.GetComponent<FirstPersonController>().InCamAnimation = true;
                joystick.GetComponent<UISprite>().enabled = false;
                wallAnimCam.SetActive(true);
                isTriggered = true;
                StartCoroutine(stopMainCam());
                goToTarget.Play("goToTarget");
            }
        }

    }

    void OnCollisionExit(Collision collisionInfo)
    {
        print("No longer in contact with " + collisionInfo.transform.name);
        // Moves the departing object's Y to 0.1 whenever contact ends, whatever its tag.
        collisionInfo.gameObject.transform.setPositionY(0.1f);
    }

    string formatedTimeString(float input)
    {

        int sec;
        int min = Mathf.FloorToInt(input / 60);
        sec = Mathf.FloorToInt(input - min * 60);

        string oString;

        oString = (min < 10) ? "0" + min.ToString() : min.ToString();
        oString += ":";
        oString += (sec < 10) ? "0" + sec.ToString() : sec.ToString();

        return oString;
    }

    void Update()
    {
        if (isTriggered && shakeCamScript.FinishAnimation)
        {
            // This runs on the first frame after the camera animation finishes: it shows the timer
            // and gives control back to FirstPersonController.
            if (!timerLabelActive)
            {
                timerObject.SetActive(true);
                timerLabelActive = true;
                mainCam.GetComponent<FirstPersonController>().InCamAnimation = false;
            }
            remainingTime -= Time.deltaTime;

            // Counts down by the frame time, so 69.4 seconds left shows "01:09".
            timerLabel.text = formatedTimeString(remainingTime);

            // At zero the trap resets: the time returns to animDuration and isTriggered and
            // timerLabelActive clear, so a later collision can fire it again.
            if (remainingTime <= 0)
            {
                Debug.Log("End OF TIME");
                isTriggered = false;
                timerLabelActive = false;
                remainingTime = animDuration;
                shakeCamScript.FinishAnimation = false;
                wallMove.GetComponent<Animation>().Play("moveWallAnim2");
                timerObject.SetActive(false);
            }
        }
    }
}
