/*
 * Runs one lift. When the player enters its trigger, the lift's platform animation carries the
 * player up or down, a follow camera watches the ride and then glides back to the main camera's
 * pose, and grounds, platforms, lifts, save points and beam creators are switched on or off around
 * the ride. The component's own tag picks its case in every switch, and the per-instance
 * isUpstairs flag picks the direction of the next ride and flips when a ride ends. OnTriggerEnter
 * starts the ride, Update follows the platform until its Y reaches valueToReach and then blends
 * the cameras, and the liftArrivedAt methods hide the floor left behind, change the shared static
 * currFloor and show the floor number. Awake first applies the saved checkpoint to platform
 * heights, then Start reads the saved floor and switches every beam creator off. The final lift
 * saves the elapsed time and loads the ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance sits on each lift trigger, and its tag ("Lift1" … "Lift10", "Lift5-2" … "Lift9-2",
/// "finalLift") decides which case of each switch below applies to it.
/// </summary>
public class liftMovement : MonoBehaviour {

	// plateform/ground/lift/beam of each floor
	public GameObject camFollow, mainCam;
	/// <summary>
	/// Each platform is the object whose Animation clip moves the player; its Y is read every frame
	/// during a ride and compared with valueToReach.
	/// </summary>
	public GameObject plateform1, plateform2, plateform3, plateform4, plateform5, plateform5_2, plateform6, plateform6_2, plateform7, plateform7_2, plateform8, plateform8_2, plateform9, plateform9_2, plateform10,
	finalPlateform;
	/// <summary>
	/// Lift objects are switched on and off together with their platforms, so only the lifts that
	/// can be reached from the current floor are present.
	/// </summary>
	public GameObject Lift1, Lift2, Lift3, Lift4, Lift5, Lift5_2, Lift6, Lift6_2, Lift7, Lift7_2, Lift8, Lift8_2, Lift9, Lift9_2, Lift10, FinalLift;
	/// <summary>
	/// Beam creators are off after Start, switched on as an upward ride begins and off again when
	/// it ends; downward rides never use them.
	/// </summary>
	public GameObject beamCreator1, beamCreator2, beamCreator3, beamCreator4, beamCreator5, beamCreator5_2, beamCreator6, beamCreator6_2,
	beamCreator7, beamCreator7_2, beamCreator8, beamCreator8_2, beamCreator9, beamCreator9_2, beamCreator10, beamCreatorFinal;
	/// <summary>
	/// Save points are shown or hidden per ride so that only those on the floor being reached stay
	/// active.
	/// </summary>
	public GameObject savePoint2, savePoint4, savePoint5, savePoint6,
	savePoint7, savePoint8, savePoint9, savePoint10,
	savePoint11, savePoint12, savePoint13, savePoint14, savePoint15, savePoint16;
	/// <summary>
	/// Joystick's UISprite is disabled for the whole ride and enabled again once the camera blend
	/// ends.
	/// </summary>
	public GameObject playerKage, Joystick;
	public GameObject ground1, ground2, ground3, ground4, ground5, ground6, ground7, ground8, ground9, ground10;
	/// <summary>
	/// Endpoints of the camera blend, captured at the moment the platform arrives: anim* is where
	/// camFollow is, the others are mainCam's pose to return to.
	/// </summary>
	private Vector3 camPos, animCamPos;
	private Quaternion camRot, animCamRot;
	/// <summary>
	/// Units per second for the camera blend; the blend time is journeyLength / speed.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// False means the lift is at its lower stop and the next ride goes up; the liftArrivedAt
	/// methods flip it when a ride ends.
	/// </summary>
	public bool isUpstairs;
	/// <summary>
	/// playStartAnim covers the platform travel, playFinalAnim the camera blend after it; while
	/// either is set the trigger ignores the player.
	/// </summary>
	bool playStartAnim, playFinalAnim;
	/// <summary>
	/// startTime is set when the blend starts; journeyLength is the camFollow-to-mainCam distance
	/// measured at that moment.
	/// </summary>
	float startTime, journeyLength;
	GameObject player;
	ArrayList clipList;
	Vector3 curEuler;
	/// <summary>
	/// Static, so every lift instance reads and changes the same floor number; Start loads it from
	/// PlayerPrefs "currFloor", defaulting to 1.
	/// </summary>
	public static int currFloor;
	public GameObject FloorNb;
	/// <summary>
	/// Y at which the platform animation is considered finished; set by playLiftUpAnim or
	/// playLiftDownAnim before the ride starts.
	/// </summary>
	float valueToReach;
	/// <summary>
	/// The platform being ridden, chosen from this object's tag when the ride starts.
	/// </summary>
	GameObject associatedPlateform;
	SoundManager soundManagerScript;
	/// <summary>
	/// Disabled during a ride so the map cannot be opened, and enabled again at the end of the
	/// camera blend.
	/// </summary>
	BoxCollider showMapCollider;
	Score scoreScript;
	/// <summary>
	/// Set only by the "finalLift" case of playLiftUpAnim; it switches the sound and makes arrival
	/// save the score and load the ending scene.
	/// </summary>
	bool inFinalLift;


	/// <summary>
	/// Stores the Score component's ElapsedTime under "finalTime" and flushes PlayerPrefs so the
	/// value survives the scene change that follows right after; called only on arrival of the
	/// final lift.
	/// </summary>
	public void savePlayerParam(){
		PlayerPrefs.SetFloat ("finalTime", scoreScript.ElapsedTime);
		PlayerPrefs.Save ();
		Debug.Log ("Score = " + scoreScript.ElapsedTime + " saved");
	}

	// set the mainCam inactive when the ani starts and follow camera start
	IEnumerator stopMainCam(){
		// Waiting until the end of the frame lets the frame in which the ride started still render
		// from mainCam before the cameras swap.
		yield return new WaitForEndOfFrame ();
		camFollow.SetActive (true);
		mainCam.SetActive (false);
	}

	// make the floor display work
	IEnumerator displayLevl(){
		// The display's parent must be active too, or FloorNb would stay hidden even when set
		// active.
		FloorNb.transform.parent.gameObject.SetActive (true);
		FloorNb.SetActive (true);
		UISprite floorNbUISprite = FloorNb.GetComponent<UISprite>();
		// The sprite name is built from the floor number, for example currFloor 4 gives
		// "main_num_4".
		floorNbUISprite.spriteName = "main_num_"+currFloor.ToString ();
		floorNbUISprite.MakePixelPerfect ();
		GameObject floorNbZero = FloorNb.transform.GetChild (0).gameObject;
		// Floors 1 to 9 use one sprite; from 10 up the first sprite is replaced with "main_num_1"
		// and the child floorNbZero is shown beside it, so 10 is drawn as two sprites.
		if (currFloor <=9) {
			floorNbZero.SetActive (false);
		} else {
			floorNbZero.SetActive (true);
			floorNbUISprite.spriteName = "main_num_1";
			floorNbUISprite.MakePixelPerfect ();
		}
		// The number stays visible for 1.5 seconds; because this runs as a coroutine, the ride
		// code carries on meanwhile.
		yield return new WaitForSeconds (1.5f);
		FloorNb.transform.parent.gameObject.SetActive (false);
		FloorNb.SetActive (false);
		// Only floor 10 hides floorNbZero again; below 10 it was already hidden above.
		if (currFloor == 10) {
			floorNbZero.SetActive (false);
		}
	}

	/// <summary>
	/// Starts an upward ride for whichever lift this is: plays the platform's Up clip, switches on
	/// the destination floor's ground, the lifts reachable from it, its save points and this lift's
	/// beam creator, and sets the height that marks arrival. A tag with no case leaves
	/// associatedPlateform and valueToReach as they were.
	/// </summary>
	void playLiftUpAnim(){
		switch (gameObject.tag) {
		case "Lift1":
			associatedPlateform = plateform1;
			plateform1.GetComponent<Animation>().Play("animLift1Up");
			ground2.SetActive (true);
			plateform2.SetActive (true);
			Lift2.SetActive(true);
			beamCreator1.SetActive(true);
			// Floor n sits at n × 1.01, so this ride ends at floor 2's height; Lift2 below ends at
			// the same height.
			valueToReach = 1.01f; // Y≤floor * 1.01
			break;
		case "Lift2":
			associatedPlateform = plateform2;
			plateform2.GetComponent<Animation>().Play("animLift2Up");
			plateform1.SetActive (true);
			Lift1.SetActive (true);
			ground2.SetActive (true);
			beamCreator2.SetActive (true);
			valueToReach = 1.01f; // Y≤floor * 1.01
			break;
		case "Lift3":
			associatedPlateform = plateform3;
			plateform3.GetComponent<Animation>().Play("animLift3Up");
			ground3.SetActive (true);
			ground2.SetActive (true);
			plateform4.SetActive (true);
			Lift4.SetActive(true);
			beamCreator3.SetActive(true);
			// Lift3 goes from floor 1 straight to floor 3 (2 × 1.01 = 2.02), which is why its
			// arrival adds 2 to currFloor and hides both ground1 and ground2.
			valueToReach = 2.02f; // Y≤floor * 1.01
			break;
		case "Lift4":
			associatedPlateform = plateform4;
			plateform4.GetComponent<Animation>().Play("animLift4Up");
			ground4.SetActive (true);
			// Lift5 and its platform are only offered here if the saved checkpoint is 5 or more.
			if (PlayerPrefs.GetInt ("currCheckPt", 0) >= 5) {
				plateform5.SetActive (true);
				Lift5.SetActive(true);
			}
			savePoint4.SetActive(true);
			savePoint5.SetActive(true);
			valueToReach = 3.03f; // Y≤floor * 1.01
			beamCreator4.SetActive(true);
			break;
		case "Lift5":
			associatedPlateform = plateform5;
			plateform5.GetComponent<Animation>().Play("animLift5Up");
			ground5.SetActive (true);
			plateform6.SetActive (true);
			Lift6.SetActive(true);
			savePoint6.SetActive(true);
			savePoint5.SetActive(false);
			valueToReach = 4.04f; // Y≤floor* 1.01
			beamCreator5.SetActive(true);
			break;
		case "Lift6":
			associatedPlateform = plateform6;
			plateform6.GetComponent<Animation>().Play("animLift6Up");
			ground6.SetActive (true);
			plateform5_2.SetActive (true);
			Lift5_2.SetActive (true);
			savePoint7.SetActive(true);
			savePoint6.SetActive(false);
			valueToReach = 5.05f; // Y≤floor* 1.01
			beamCreator6.SetActive(true);
			break;
		// The "-2" lifts form a second route; Lift5-2 ends at the same height as Lift6 and both
		// open Lift6 and savePoint7.
		case "Lift5-2":
			associatedPlateform = plateform5_2;
			plateform5_2.GetComponent<Animation>().Play("animLift5-2Up");
			ground6.SetActive (true);
			plateform6.SetActive (true);
			Lift6.SetActive(true);
			savePoint7.SetActive(true);
			savePoint8.SetActive(false);
			valueToReach = 5.05f; // Y≤floor* 1.01
			beamCreator5_2.SetActive(true);
			break;
		case "Lift7":
			associatedPlateform = plateform7;
			plateform7.GetComponent<Animation>().Play("animLift7Up");
			ground7.SetActive (true);
			plateform6_2.SetActive (true);
			Lift6_2.SetActive (true);
			savePoint9.SetActive(true);
			savePoint8.SetActive(false);
			ground6.SetActive (true);
			valueToReach = 6.06f; // Y≤floor* 1.01
			beamCreator7.SetActive(true);
			break;
		case "Lift6-2":
			associatedPlateform = plateform6_2;
			plateform6_2.GetComponent<Animation>().Play("animLift6-2Up");
			ground7.SetActive (true);
			plateform7.SetActive (true);
			Lift7.SetActive(true);
			savePoint9.SetActive(true);
			savePoint10.SetActive(false);
			valueToReach = 6.06f; // Y≤floor* 1.01
			beamCreator6_2.SetActive(true);
			break;
		// Lift9 climbs three floors to 8.08, so grounds 7, 8 and 9 are all shown for the ride and
		// its arrival adds 3 to currFloor.
		case "Lift9":
			associatedPlateform = plateform9;
			plateform9.GetComponent<Animation>().Play("animLift9Up");
			ground9.SetActive (true);
			ground7.SetActive (true);
			ground8.SetActive (true);
			plateform8.SetActive (true);
			Lift8.SetActive (true);
			savePoint11.SetActive(true);
			savePoint10.SetActive(false);
			valueToReach = 8.08f; // Y≤floor* 1.01
			beamCreator9.SetActive(true);
			break;
		case "Lift8":
			associatedPlateform = plateform8;
			plateform8.GetComponent<Animation>().Play("animLift8Up");
			ground9.SetActive (true);
			plateform9.SetActive (true);
			Lift9.SetActive(true);
			savePoint11.SetActive(true);
			savePoint12.SetActive(false);
			valueToReach = 8.08f; // Y≤floor* 1.01
			beamCreator8.SetActive(true);
			break;
		case "Lift7-2":
			associatedPlateform = plateform7_2;
			plateform7_2.GetComponent<Animation>().Play("animLift7-2Up");
			ground8.SetActive (true);
			plateform8.SetActive (true);
			Lift8.SetActive(true);
			savePoint12.SetActive(true);
			savePoint13.SetActive(false);
			valueToReach = 7.07f; // Y≤floor * 1.01
			beamCreator7_2.SetActive(true);
			break;
		case "Lift9-2":
			associatedPlateform = plateform9_2;
			plateform9_2.GetComponent<Animation>().Play("animLift9-2Up");
			ground9.SetActive (true);
			ground8.SetActive (true);
			plateform8_2.SetActive (true);
			Lift8_2.SetActive(true);
			savePoint14.SetActive(true);
			savePoint13.SetActive(false);
			valueToReach = 8.08f; // Y≤floor * 1.01
			beamCreator9_2.SetActive(true);
			break;
		case "Lift8-2":
			associatedPlateform = plateform8_2;
			plateform8_2.GetComponent<Animation>().Play("animLift8-2Up");
			ground9.SetActive (true);
			plateform9_2.SetActive (true);
			Lift9_2.SetActive(true);
			savePoint14.SetActive(true);
			savePoint15.SetActive(false);
			valueToReach = 8.08f; // Y≤floor * 1.01
			beamCreator8_2.SetActive(true);
			break;
		case "Lift10":
			associatedPlateform = plateform10;
			plateform10.GetComponent<Animation>().Play("animLift10Up");
			ground10.SetActive (true);
			ground9.SetActive (true);
			savePoint16.SetActive(true);
			savePoint15.SetActive(false);
			finalPlateform.SetActive (true);
			FinalLift.SetActive(true);
			valueToReach = 9.09f; // Y≤floor * 1.01
			beamCreator10.SetActive(true);
			break;
		// The final lift sets no grounds or platforms; marking inFinalLift here, before
		// OnTriggerEnter checks it, makes this same ride play the ending sound, and FinishGame is
		// set on the Score component as the ride starts.
		case "finalLift":
			Debug.Log ("Final Plateform");
			associatedPlateform = finalPlateform;
			finalPlateform.GetComponent<Animation> ().Play ("FinalLiftUp");
			// 12.02 does not follow the floor × 1.01 pattern of the other cases, so the
			// FinalLiftUp clip has to end at exactly this height for arrival to be detected.
			valueToReach = 12.02f; // Y≤floor * 1.01
			beamCreatorFinal.SetActive(true);
			inFinalLift = true;
			scoreScript.FinishGame = true;
			break;
		}
	}

	/// <summary>
	/// Starts a downward ride: plays the platform's Down clip, switches on the lower floor's ground
	/// and the lifts and save points reachable there, and sets valueToReach to the lower stop.
	/// There is no "finalLift" case, and beam creators are not used on the way down.
	/// </summary>
	void playLiftDownAnim(){
		switch (gameObject.tag) {
		case "Lift1":
			associatedPlateform = plateform1;
			plateform1.GetComponent<Animation>().Play("animLift1Down");
			ground1.SetActive (true);
			// Lift3 and its platform come back only if the saved checkpoint is 2 or more.
			if (PlayerPrefs.GetInt ("currCheckPt", 0) >= 2) {
				plateform3.SetActive (true);
				Lift3.SetActive(true);
			}
			valueToReach = 0f; // Y≤floor * 1.01
			break;
		case "Lift2":
			associatedPlateform = plateform2;
			plateform2.GetComponent<Animation>().Play("animLift2Down");
			ground1.SetActive (true);
			savePoint2.SetActive (true);
			valueToReach = 0f; // Y≤floor * 1.01
			break;
		case "Lift3":
			associatedPlateform = plateform3;
			plateform3.GetComponent<Animation>().Play("animLift3Down");
			ground1.SetActive (true);
			plateform1.SetActive (true);
			Lift1.SetActive(true);
			valueToReach = 0f; // Y≤floor * 1.01
			break;
		case "Lift4":
			associatedPlateform = plateform4;
			plateform4.GetComponent<Animation>().Play("animLift4Down");
			ground3.SetActive (true);
			plateform3.SetActive (true);
			Lift3.SetActive(true);
			savePoint4.SetActive (false);
			savePoint5.SetActive (false);
			// Lift4's lower stop is floor 3's height, 2.02, where Lift3 ends its upward ride.
			valueToReach = 2.02f; // Y≤floor * 1.01
			break;
		case "Lift5":
			associatedPlateform = plateform5;
			plateform5.GetComponent<Animation>().Play("animLift5Down");
			ground4.SetActive (true);
			plateform4.SetActive (true);
			Lift4.SetActive(true);
			savePoint4.SetActive (true);
			savePoint5.SetActive (true);
			savePoint6.SetActive (false);
			valueToReach = 3.03f; // Y≤floor * 1.01
			break;
		case "Lift6":
			associatedPlateform = plateform6;
			plateform6.GetComponent<Animation>().Play("animLift6Down");
			ground5.SetActive (true);
			plateform5.SetActive (true);
			Lift5.SetActive(true);
			savePoint6.SetActive (true);
			savePoint7.SetActive (false);
			valueToReach = 4.04f; // Y≤floor * 1.01
			break;
		case "Lift5-2":
			associatedPlateform = plateform5_2;
			plateform5_2.GetComponent<Animation>().Play("animLift5-2Down");
			ground5.SetActive (true);
			plateform7.SetActive (true);
			Lift7.SetActive(true);
			savePoint8.SetActive (true);
			savePoint7.SetActive (false);
			valueToReach = 4.04f; // Y≤floor * 1.01
			break;
		case "Lift7":
			associatedPlateform = plateform7;
			plateform7.GetComponent<Animation>().Play("animLift7Down");
			ground5.SetActive (true);
			plateform5_2.SetActive (true);
			Lift5_2.SetActive(true);
			savePoint8.SetActive (true);
			savePoint9.SetActive (false);
			valueToReach = 4.04f; // Y≤floor * 1.01
			break;
		case "Lift6-2":
			associatedPlateform = plateform6_2;
			plateform6_2.GetComponent<Animation>().Play("animLift6-2Down");
			ground6.SetActive (true);
			plateform9.SetActive (true);
			Lift9.SetActive(true);
			savePoint10.SetActive (true);
			savePoint9.SetActive (false);
			valueToReach = 5.05f; // Y≤floor * 1.01
			break;
		case "Lift9":
			associatedPlateform = plateform9;
			plateform9.GetComponent<Animation>().Play("animLift9Down");
			ground6.SetActive (true);
			ground7.SetActive (true);
			ground8.SetActive (true);
			plateform6_2.SetActive (true);
			Lift6_2.SetActive(true);
			savePoint10.SetActive (true);
			savePoint11.SetActive (false);
			valueToReach = 5.05f; // Y≤floor * 1.01
			break;
		case "Lift8":
			associatedPlateform = plateform8;
			plateform8.GetComponent<Animation>().Play("animLift8Down");
			ground8.SetActive (true);
			plateform7_2.SetActive (true);
			Lift7_2.SetActive(true);
			savePoint12.SetActive (true);
			savePoint11.SetActive (false);
			valueToReach = 7.07f; // Y≤floor * 1.01
			break;
		case "Lift7-2":
			associatedPlateform = plateform7_2;
			plateform7_2.GetComponent<Animation>().Play("animLift7-2Down");
			ground7.SetActive (true);
			plateform9_2.SetActive (true);
			Lift9_2.SetActive(true);
			savePoint13.SetActive (true);
			savePoint12.SetActive (false);
			valueToReach = 6.06f; // Y≤floor * 1.01
			break;
		case "Lift9-2":
			associatedPlateform = plateform9_2;
			plateform9_2.GetComponent<Animation>().Play("animLift9-2Down");
			ground7.SetActive (true);
			ground8.SetActive (true);
			plateform7_2.SetActive (true);
			Lift7_2.SetActive(true);
			savePoint13.SetActive (true);
			savePoint14.SetActive (false);
			valueToReach = 6.06f; // Y≤floor * 1.01
			break;
		case "Lift8-2":
			associatedPlateform = plateform8_2;
			plateform8_2.GetComponent<Animation>().Play("animLift8-2Down");
			ground8.SetActive (true);
			plateform10.SetActive (true);
			Lift10.SetActive(true);
			savePoint15.SetActive (true);
			savePoint14.SetActive (false);
			valueToReach = 7.07f; // Y≤floor * 1.01
			break;
		case "Lift10":
			associatedPlateform = plateform10;
			plateform10.GetComponent<Animation>().Play("animLift10Down");
			ground8.SetActive (true);
			ground9.SetActive (true);
			plateform8_2.SetActive (true);
			Lift8_2.SetActive(true);
			savePoint15.SetActive (true);
			savePoint16.SetActive (false);
			valueToReach = 7.07f; // Y≤floor * 1.01
			break;
		}
	}

	/// <summary>
	/// Runs once the camera blend after an upward ride ends: hides the floor and lifts left below,
	/// turns off this lift's beam creator, sets isUpstairs so the next ride goes down, adds the
	/// number of floors climbed to currFloor and shows the new number.
	/// </summary>
	void liftArrivedAtUpDest(){
		switch (gameObject.tag) {
		case "Lift1":
			ground1.SetActive (false);
			plateform3.SetActive (false);
			Lift3.SetActive(false);
			isUpstairs = true;
			beamCreator1.SetActive(false);
			// The step matches the height gained: Lift1 goes from 0 to 1.01, one floor, so
			// currFloor goes from 1 to 2.
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift2":
			ground1.SetActive (false);
			// Lift2 also switches camFollow off here; Update switches it off again right after
			// this returns.
			camFollow.SetActive (false);
			plateform3.SetActive (false);
			Lift3.SetActive(false);
			savePoint2.SetActive (false);
			isUpstairs = true;
			beamCreator2.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift3":
			ground1.SetActive (false);
			ground2.SetActive (false);
			plateform1.SetActive (false);
			plateform2.SetActive (false);
			Lift1.SetActive(false);
			Lift2.SetActive(false);
			isUpstairs = true;
			beamCreator3.SetActive(false);
			currFloor += 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift4":
			ground3.SetActive (false);
			plateform3.SetActive (false);
			Lift3.SetActive(false);
			isUpstairs = true;
			beamCreator4.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift5":
			ground4.SetActive (false);
			plateform4.SetActive (false);
			Lift4.SetActive(false);
			savePoint4.SetActive (false);
			savePoint5.SetActive (false);
			isUpstairs = true;
			beamCreator5.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift6":
			ground5.SetActive (false);
			plateform5.SetActive (false);
			Lift5.SetActive(false);
			isUpstairs = true;
			savePoint5.SetActive (false);
			beamCreator6.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift5-2":
			ground5.SetActive (false);
			plateform7.SetActive (false);
			Lift7.SetActive(false);
			isUpstairs = true;
			beamCreator5_2.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift7":
			ground5.SetActive (false);
			plateform5_2.SetActive (false);
			Lift5_2.SetActive(false);
			ground6.SetActive (false);
			isUpstairs = true;
			beamCreator7.SetActive(false);
			currFloor += 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift6-2":
			ground6.SetActive (false);
			isUpstairs = true;
			plateform9.SetActive (false);
			Lift9.SetActive(false);
			beamCreator6_2.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift9":
			ground6.SetActive (false);
			isUpstairs = true;
			plateform6_2.SetActive (false);
			Lift6_2.SetActive(false);
			ground7.SetActive (false);
			ground8.SetActive (false);
			beamCreator9.SetActive(false);
			currFloor += 3;
			StartCoroutine (displayLevl ());
			break;
		case "Lift8":
			ground8.SetActive (false);
			isUpstairs = true;
			plateform7_2.SetActive (false);
			Lift7_2.SetActive(false);
			beamCreator8.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift7-2":
			ground7.SetActive (false);
			isUpstairs = true;
			plateform9_2.SetActive (false);
			Lift9_2.SetActive(false);
			beamCreator7_2.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift9-2":
			ground7.SetActive (false);
			isUpstairs = true;
			plateform7_2.SetActive (false);
			Lift7_2.SetActive(false);
			ground8.SetActive (false);
			beamCreator9_2.SetActive(false);
			currFloor += 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift8-2":
			ground8.SetActive (false);
			isUpstairs = true;
			plateform10.SetActive (false);
			Lift10.SetActive(false);
			beamCreator8_2.SetActive(false);
			currFloor += 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift10":
			ground8.SetActive (false);
			isUpstairs = true;
			plateform8_2.SetActive (false);
			Lift8_2.SetActive(false);
			ground9.SetActive (false);
			beamCreator10.SetActive(false);
			currFloor += 2;
			StartCoroutine (displayLevl ());
			break;
		// Nothing happens here for the final lift; by this point Update has already started
		// loading the ending scene.
		case "finalLift":
			break;
		}
	}

	/// <summary>
	/// Runs once the camera blend after a downward ride ends: hides the upper floor and the lifts
	/// that start from it, clears isUpstairs so the next ride goes up, subtracts the floors
	/// descended from currFloor and shows the number.
	/// </summary>
	void liftArrivedAtDownDest(){
		switch (gameObject.tag) {
		case "Lift1":
			ground2.SetActive (false);
			plateform2.SetActive (false);
			Lift2.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift2":
			ground2.SetActive (false);
			plateform1.SetActive (false);
			Lift1.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift3":
			ground3.SetActive (false);
			plateform4.SetActive (false);
			Lift4.SetActive(false);
			isUpstairs = false;
			currFloor -= 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift4":
			ground4.SetActive (false);
			plateform5.SetActive (false);
			Lift5.SetActive(false);
			savePoint4.SetActive (false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift5":
			ground5.SetActive (false);
			plateform6.SetActive (false);
			Lift6.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift6":
			ground6.SetActive (false);
			plateform5_2.SetActive (false);
			Lift5_2.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift5-2":
			ground6.SetActive (false);
			plateform6.SetActive (false);
			Lift6.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift7":
			ground7.SetActive (false);
			plateform6_2.SetActive (false);
			Lift6_2.SetActive(false);
			isUpstairs = false;
			currFloor -= 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift6-2":
			ground7.SetActive (false);
			plateform7.SetActive (false);
			Lift7.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift9":
			ground9.SetActive (false);
			plateform8.SetActive (false);
			Lift8.SetActive(false);
			ground7.SetActive (false);
			ground8.SetActive (false);
			isUpstairs = false;
			// Lift9 descends three floors, matching the += 3 on its way up, so a round trip leaves
			// currFloor unchanged.
			currFloor -= 3;
			StartCoroutine (displayLevl ());
			break;
		case "Lift8":
			ground9.SetActive (false);
			plateform9.SetActive (false);
			Lift9.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift7-2":
			ground8.SetActive (false);
			plateform8.SetActive (false);
			Lift8.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift9-2":
			ground9.SetActive (false);
			plateform8_2.SetActive (false);
			Lift8_2.SetActive(false);
			ground8.SetActive (false);
			isUpstairs = false;
			currFloor -= 2;
			StartCoroutine (displayLevl ());
			break;
		case "Lift8-2":
			ground9.SetActive (false);
			plateform9_2.SetActive (false);
			Lift9_2.SetActive(false);
			isUpstairs = false;
			currFloor -= 1;
			StartCoroutine (displayLevl ());
			break;
		case "Lift10":
			ground10.SetActive (false);
			isUpstairs = false;
			ground9.SetActive (false);
			finalPlateform.SetActive (false);
			FinalLift.SetActive(false);
			currFloor -= 2;
			StartCoroutine (displayLevl ());
			break;
		// Reached for the final lift because Update sets its isUpstairs to true on arrival; the
		// case has nothing to do.
		case "finalLift":

			break;
		}
	}

	/// <summary>
	/// Starts a ride when the player enters this lift's trigger: freezes movement and input, places
	/// camFollow at the main camera's pose, picks the direction from isUpstairs, plays a sound and
	/// hands the rest to Update.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		// A ride and its fly-by run to their end before the lift can be entered again.
		if (other.gameObject.CompareTag ("Player") && !playStartAnim && !playFinalAnim) {
			Debug.Log ("Enter Lift");
			// Centres the player on the lift in X and Z and lifts it 0.12, so it stands on the
			// platform before Update starts pinning its height every frame.
			other.transform.position = new Vector3 (transform.position.x, other.transform.position.y + 0.12f, transform.position.z);
			Camera.main.GetComponent<FirstPersonController> ().InLift = true; // to stop the character from moving
			showMapCollider.enabled = false; // to disable the show key button during the animation
			Joystick.GetComponent<UISprite> ().enabled = false; // disable joystick during the animation
			// On the way up camFollow starts a quarter of CurrForward behind mainCam; on the way
			// down it starts exactly at mainCam's pose.
			if (!isUpstairs) {
				camFollow.transform.position = mainCam.transform.position - mainCam.GetComponent<FirstPersonController>().CurrForward/4f; // little hack to make the animation look smooth
				camFollow.transform.rotation = mainCam.transform.rotation;
				playLiftUpAnim ();
			} else {
				camFollow.transform.position = mainCam.transform.position;
				camFollow.transform.rotation = mainCam.transform.rotation;
				playLiftDownAnim ();
			}
			// This check must come after playLiftUpAnim, which is where inFinalLift becomes true
			// for the final lift.
			if (!inFinalLift) {
				soundManagerScript.playSound (soundName.SE_Elevator);
			} else {
				soundManagerScript.playSound (soundName.SE_Ending);
			}
			// The camera swap is deferred to the end of this frame by the coroutine, while
			// playStartAnim makes Update begin following the platform.
			StartCoroutine (stopMainCam ());
			playStartAnim = true;
			startTime = 0;
		}
	}

	void OnTriggerStay(Collider other) {
	}

	void Awake(){
		// The "showMap" object must exist in the scene when Awake runs, since its BoxCollider is
		// stored for use on every ride.
		showMapCollider = GameObject.Find ("showMap").GetComponent<BoxCollider> ();
		// Awake runs before any Start, so platforms that the saved checkpoint has already used are
		// at their resting heights before the first frame.
		movePlateformTo (PlayerPrefs.GetInt ("currCheckPt", 0));
	}

	/* code for resuming from checkpoints*/
	public void movePlateformTo(int currCheckPt){
		// Each checkpoint case restores the lifts already ridden by then: the matching lift's
		// platform is given its resting height through setPositionY and isUpstairs is set to where
		// that ride left it. Cases 3 to 16 build on each other by adding one or two lifts each;
		// Lift1 and Lift2 appear only in cases 1 and 2. Values outside 0–16 match nothing and
		// change nothing.
		switch (currCheckPt) {
		case 0:
			//do nothing
			break;
		case 1:
			if (gameObject.CompareTag ("Lift1")) {
				plateform1.transform.setPositionY (1.01f);
				isUpstairs = true;
			}
			break;
		case 2:
			if (gameObject.CompareTag ("Lift1")) {
				plateform1.transform.setPositionY(1.01f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift2")) {
				// Lift2 is restored at its lower stop (0) with isUpstairs false, so its next ride
				// goes up.
				plateform2.transform.setPositionY(0f);
				isUpstairs = false;
			}
			break;
		case 3:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			break;
		case 4:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			break;
		case 5:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			break;
		case 6:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			break;
		case 7:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			break;
		case 8:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			// From checkpoint 8 on, Lift5-2 rests at 4.04, its lower stop, with isUpstairs false,
			// so entering it goes up.
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			break;
		case 9:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			break;
		case 10:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			break;
		case 11:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			break;
		case 12:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			// From checkpoint 12 on, Lift8 rests at 7.07, its lower stop, with isUpstairs false.
			if (gameObject.CompareTag ("Lift8")) {
				plateform8.transform.setPositionY(7.07f);
				isUpstairs = false;
			}
			break;
		case 13:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8")) {
				plateform8.transform.setPositionY(7.07f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7-2")) {
				plateform7_2.transform.setPositionY(6.06f);
				isUpstairs = false;
			}
			break;
		case 14:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8")) {
				plateform8.transform.setPositionY(7.07f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7-2")) {
				plateform7_2.transform.setPositionY(6.06f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9-2")) {
				plateform9_2.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			break;
		case 15:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY (2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY (3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY (4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY (5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY (4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY (6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY (5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY (8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8")) {
				plateform8.transform.setPositionY (7.07f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7-2")) {
				plateform7_2.transform.setPositionY (6.06f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9-2")) {
				plateform9_2.transform.setPositionY (8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8-2")) {
				plateform8_2.transform.setPositionY (7.07f);
				isUpstairs = false;
			}
			break;
		case 16:
			if (gameObject.CompareTag ("Lift3")) {
				plateform3.transform.setPositionY(2.02f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift4")) {
				plateform4.transform.setPositionY(3.03f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5")) {
				plateform5.transform.setPositionY(4.04f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6")) {
				plateform6.transform.setPositionY(5.05f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift5-2")) {
				plateform5_2.transform.setPositionY(4.04f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7")) {
				plateform7.transform.setPositionY(6.06f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift6-2")) {
				plateform6_2.transform.setPositionY(5.05f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9")) {
				plateform9.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8")) {
				plateform8.transform.setPositionY(7.07f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift7-2")) {
				plateform7_2.transform.setPositionY(6.06f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift9-2")) {
				plateform9_2.transform.setPositionY(8.08f);
				isUpstairs = true;
			}
			if (gameObject.CompareTag ("Lift8-2")) {
				plateform8_2.transform.setPositionY(7.07f);
				isUpstairs = false;
			}
			if (gameObject.CompareTag ("Lift10")) {
				plateform10.transform.setPositionY(9.09f);
				isUpstairs = true;
			}
			break;
		}
	}

	// Use this for initialization
	void Start () {
		// "SoundManager" and "Sphere" must exist in the scene; the Sphere object is treated as the
		// player and carries the Score component.
		soundManagerScript = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
		player = GameObject.Find ("Sphere").gameObject;
		scoreScript = player.GetComponent<Score> ();
		inFinalLift = false;
		mainCam = Camera.main.gameObject;
		playStartAnim = false;
		playFinalAnim = false;
		// Every lift instance loads the same saved value into the shared static field.
		currFloor = PlayerPrefs.GetInt ("currFloor", 1);
		// All 16 beam creators are switched off from every lift instance, whatever the checkpoint;
		// upward rides switch their own on again.
		beamCreator1.SetActive (false);
		beamCreator2.SetActive(false);
		beamCreator3.SetActive(false);
		beamCreator4.SetActive(false);
		beamCreator5.SetActive(false);
		beamCreator5_2.SetActive(false);
		beamCreator6.SetActive(false);
		beamCreator6_2.SetActive(false);
		beamCreator7.SetActive(false);
		beamCreator7_2.SetActive(false);
		beamCreator8.SetActive(false);
		beamCreator8_2.SetActive(false);
		beamCreator9.SetActive(false);
		beamCreator9_2.SetActive(false);
		beamCreator10.SetActive(false);
		beamCreatorFinal.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// First phase: the platform's animation moves, the player is kept on top of it and
		// camFollow keeps looking at the player until the platform reaches valueToReach.
		if (playStartAnim) {
			// workaround because parenting doesn't work
			player.transform.setPositionY(associatedPlateform.transform.position.y+0.11f);
			// if the lift goes down, link player with platform at the same speed
			if (!isUpstairs) {
				// Arrival needs the platform's Y to equal valueToReach exactly, so each Up or Down
				// clip must end precisely on that value; until then only the else branch runs.
				if (associatedPlateform.transform.position.y == valueToReach) {
					player.transform.setPositionY (valueToReach+0.1f);
					camPos = mainCam.transform.position;
					animCamPos = camFollow.transform.position;
					camRot = mainCam.transform.rotation;
					animCamRot = camFollow.transform.rotation;
					// Captured here because camFollow has moved with the ride; the blend then runs
					// from camFollow's current pose back to mainCam's pose.
					journeyLength = Vector3.Distance (animCamPos, camPos);
					playStartAnim = false;
					playFinalAnim = true;
					// The blend starts on this same frame, where elapsed time is 0 and so
					// fracJourney is 0.
					startTime = Time.time;
					mainCam.GetComponent<FirstPersonController> ().InLift = false;
					player.rigidbody.velocity = Vector3.zero; // to avoid the player from falling
					player.rigidbody.angularVelocity = Vector3.zero; // to avoid the player from falling
					// Only the final lift reaches this point. Setting isUpstairs routes the end of
					// the blend to liftArrivedAtDownDest, whose "finalLift" case does nothing,
					// while the time is saved and the ending scene is loaded through FadeManager.
					if (inFinalLift) {
						isUpstairs = true;
						beamCreatorFinal.SetActive(false);
						savePlayerParam();
						SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Ending", 0.25f, true);
					}
				} else {
					camFollow.transform.LookAt (player.transform.position);
				}
			} else {
				if (associatedPlateform.transform.position.y == valueToReach) {
					player.transform.setPositionY (valueToReach+0.1f);
					camPos = mainCam.transform.position;
					animCamPos = camFollow.transform.position;
					camRot = mainCam.transform.rotation;
					animCamRot = camFollow.transform.rotation;
					journeyLength = Vector3.Distance (animCamPos, camPos);
					playStartAnim = false;
					playFinalAnim = true;
					startTime = Time.time;
					mainCam.GetComponent<FirstPersonController> ().InLift = false;
					player.rigidbody.velocity = Vector3.zero; // to avoid the player from falling
					player.rigidbody.angularVelocity = Vector3.zero; // to avoid the player from falling
				} else {
					camFollow.transform.LookAt (player.transform.position);
				}
			}
		}
		if (playFinalAnim) {
			// Example: speed 1 and journeyLength 2 give fracJourney 0.5 after one second and 1
			// after two, when the blend stops; Lerp clamps the fraction, so overshooting on the
			// last frame still lands exactly on mainCam's pose.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered/journeyLength;
			camFollow.transform.position = Vector3.Lerp (animCamPos, camPos, fracJourney);
			camFollow.transform.rotation = Quaternion.Lerp (animCamRot, camRot, fracJourney);
			if (fracJourney >= 1f) {
				playFinalAnim = false;
				Joystick.GetComponent<UISprite> ().enabled = true; // re-activate joystick
				// isUpstairs still holds the side the ride started from, because only the
				// liftArrivedAt methods flip it: false means the ride went up.
				if (!isUpstairs) {
					liftArrivedAtUpDest ();
				} else {
					liftArrivedAtDownDest ();
				}
				// The swap back to mainCam and re-enabling the map come after the arrival method,
				// so the scene is already updated when control returns to the player.
				camFollow.SetActive (false);
				mainCam.SetActive (true);
				showMapCollider.enabled = true;
			}
		}
	}

}
