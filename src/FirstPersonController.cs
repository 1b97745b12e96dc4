/*
 * Drives a player object from joystick and touch input and keeps this component's object, used as
 * the camera and parented to the player, at a stored offset and orientation while the player
 * rolls. Start captures the camera, shadow and direction offsets. It then applies the saved
 * position, yaw and checkpoint from player prefs and calls displayCurrentFloor to deactivate the
 * grounds, platforms and lifts that checkpoint does not keep. Each Update, or an On_TouchDown
 * call, yaws the player about world Y and turns currPos and currForward by the same angle, then
 * sets velocity, rolls the player and raises hasMoved. LateUpdate then puts back the stored camera
 * and shadow pose, which cancels the roll the camera inherits as a child, and pulls the camera in
 * front of any layer-10 wall. The lift and camera-animation flags pause both input paths, while
 * the game-over flag pauses only Update.
 */
using UnityEngine;

/// <summary>
/// Needs a parent transform with a rigidbody, plus scene objects named PlayerKage and JoyStick, the
/// latter carrying a UIJoystick, or Start fails.
/// </summary>
public class FirstPersonController : MonoBehaviour
{
	/// <summary>
	/// World Euler angles of the camera, taken after each yaw but before the roll, so the pose
	/// LateUpdate restores never includes the player's roll.
	/// </summary>
	private Vector3 currentRotation;
	/// <summary>
	/// Shadow's world Euler angles read once in Start and never updated, so LateUpdate holds the
	/// shadow at that rotation however the player turns or rolls.
	/// </summary>
	private Vector3 KageCurrentRotation;
	/// <summary>
	/// PlayerDirection's world rotation as read once in Start; exposed through
	/// DirectionStartRotation.
	/// </summary>
	private Quaternion directionStartRotation;
		
	/// <summary>
	/// World-space offset of the shadow from the player, measured in Start and never rotated with
	/// the player's yaw, so the shadow keeps the same fixed world offset.
	/// </summary>
	private Vector3 kageCurrentLocalPosition;
	/// <summary>
	/// World-space offset of PlayerDirection from the player at Start; exposed through
	/// DirectionLocalPosition.
	/// </summary>
	private Vector3 directionLocalPosition;
	
	/// <summary>
	/// Camera offset from the player in world space. It is re-measured after every yaw because the
	/// child camera swings round the player with it, and Update and LateUpdate add it back to
	/// player.position to cancel the roll.
	/// </summary>
	private Vector3 currPos;
	/// <summary>
	/// Travel direction that turns only with yaw. It is kept apart from player.forward, which the
	/// roll about the local x axis would tilt.
	/// </summary>
	private Vector3 currForward;
	/// <summary>
	/// Parent transform of this object, taken in Start; its rigidbody receives the velocity set in
	/// Update and On_TouchDown.
	/// </summary>
	private Transform player;
	

	/// <summary>
	/// Raised whenever the player is turned or moved; LateUpdate consumes it, re-applies the stored
	/// camera and shadow pose, and clears it.
	/// </summary>
	private bool hasMoved;
	
	//Added
	private bool inLift=false;
	/// <summary>
	/// While true, Update zeroes velocity instead of moving, and On_TouchDown ignores its command.
	/// </summary>
	private bool inCamAnimation=false;
	/// <summary>
	/// Found by the name PlayerKage in Start; positioned and rotated by LateUpdate, not by
	/// parenting.
	/// </summary>
	private GameObject playerShadow;
	public GameObject PlayerDirection;
	/// <summary>
	/// Found by the name JoyStick in Start; Update turns the player with its position.x and drives
	/// it forward and rolls it with position.y.
	/// </summary>
	private UIJoystick uiJoystick;
	/// <summary>
	/// Start sets this to 10 and wallMask to 1 &lt;&lt; 10 = 1024, so wall linecasts consider only
	/// colliders on layer 10.
	/// </summary>
	private int wallLayer;
	private int wallMask;
	
	//Level floors
	public GameObject ground1;
	public GameObject ground2;
	public GameObject ground3;
	public GameObject ground4;
	public GameObject ground5;
	public GameObject ground6;
	public GameObject ground7;
	public GameObject ground8;
	public GameObject ground9;
	public GameObject ground10;
	
	//Trigger Floor
	private TriggerCollision triggerCollisionScript;
	/// <summary>
	/// displayCurrentFloor passes -0.8 to setPositionY on this wall and deactivates it from
	/// checkpoint 2 upward; wallMove2 gets setLocalPositionY(-0.8) from checkpoint 5 upward.
	/// </summary>
	public GameObject wallMove;
	public GameObject wallMove2;
	private GameObject trigger;
	
	//Plateform
	public GameObject plateform1;
	public GameObject plateform2;
	public GameObject plateform3;
	public GameObject plateform4;
	public GameObject plateform5;
	public GameObject plateform5_2;
	public GameObject plateform6;
	public GameObject plateform6_2;
	public GameObject plateform7;
	public GameObject plateform7_2;
	public GameObject plateform8;
	public GameObject plateform8_2;
	public GameObject plateform9;
	public GameObject plateform9_2;
	public GameObject plateform10;
	public GameObject finalPlateform;
	
	//Lifts
	public GameObject Lift1;
	public GameObject Lift2;
	public GameObject Lift3;
	public GameObject Lift4;
	public GameObject Lift5;
	public GameObject Lift5_2;
	public GameObject Lift6;
	public GameObject Lift6_2;
	public GameObject Lift7;
	public GameObject Lift7_2;
	public GameObject Lift8;
	public GameObject Lift8_2;
	public GameObject Lift9;
	public GameObject Lift9_2;
	public GameObject Lift10;
	public GameObject FinalLift;
	
	//Trigger Key
	private bool gotTheKey=false;
	
	//Game Over
	private bool gameOver=false;
	

	
	//Savepoint
	public GameObject savePoint2;
	/// <summary>
	/// displayCurrentFloor only toggles these. savePoint2 is switched on from checkpoint 2, and the
	/// others are set per case from checkpoint 7 upward.
	/// </summary>
	public GameObject savePoint6;
	public GameObject savePoint7;
	public GameObject savePoint8;
	public GameObject savePoint9;
	public GameObject savePoint10;
	public GameObject savePoint11;
	public GameObject savePoint12;
	public GameObject savePoint13;
	public GameObject savePoint14;
	public GameObject savePoint15;
	
	/// <summary>
	/// Units per second of the pushTop translate in On_TouchDown; joystick motion in Update uses a
	/// fixed factor of 2 instead.
	/// </summary>
	public float movementSpeed = 4.0f;
	/// <summary>
	/// Degrees per second of roll about the player's local x axis, scaled by forward input in
	/// Update; with y = 1 and a 0.02 s frame that is 200 × 0.02 = 4°.
	/// </summary>
	public float rollingSpeed = 200.0f;
	/// <summary>
	/// Degrees per second of yaw; with a stick x of 1 and a 0.02 s frame, 250 gives a 5° turn that
	/// frame.
	/// </summary>
	public float turningSpeed = 250.0f;
 
   	// This is used for updating the camera position
  	private Vector3 velocityCamSmooth = Vector3.zero;
	/// <summary>
	/// Smoothing time used by SmoothPosition; velocityCamSmooth above must persist between calls
	/// for SmoothDamp to stay continuous.
	/// </summary>
	private float camSmoothDampTime = 0.1f;
	
	//******GETTERS AND SETTERS******
	public Vector3 CurrForward {
		get{
			return currForward;
		}
	}
	
	public bool InCamAnimation {
		set{
			inCamAnimation=value;
		}
		
		get{
			return inCamAnimation;
		}
	}
	
	/// <summary>
	/// While true, Update stops moving and zeroes velocity, On_TouchDown does nothing, and
	/// LateUpdate re-applies the stored camera and shadow pose every frame.
	/// </summary>
	public bool InLift {
		set{
			inLift=value;
		}
		get{
			return inLift;
		}
	}
	
	public Vector3 CurrentRotation {
		get{
			return currentRotation;
		}
	}
	
	public Quaternion DirectionStartRotation {
		get{
			return directionStartRotation;
		}
	}
	
	public Vector3 DirectionLocalPosition {
		get{
			return directionLocalPosition;
		}
	}
	
	public bool GotThekey {
		set{
			gotTheKey=value;
		}
		get{
			return gotTheKey;
		}
	}
	
	/// <summary>
	/// Setting this true stops Update's movement branch and zeroes velocity each frame;
	/// On_TouchDown does not check it.
	/// </summary>
	public bool GameOver {
		set{
			gameOver=value;
		}
		get{
			return gameOver;
		}
	}
	
	//***********END OF SETTERS AND GETTERS**********

	
	public void displayCurrentFloor (int currCheckPt)
	{
		// Rebuilds the level for a checkpoint number by deactivating objects. The two thresholds
		// are cumulative, so checkpoint 7 handles both walls before the switch runs. The switch
		// never activates a ground, platform or lift, so the ones a case leaves out keep the
		// active state the scene gave them. Only 0 to 16 have cases; a larger number runs just the
		// thresholds and a negative one changes nothing.
		if (currCheckPt >= 2){
			wallMove.transform.setPositionY(-0.8f);
			wallMove.SetActive(false);
			// Switched on from checkpoint 2 and never switched off in this method.
			savePoint2.SetActive(true);
		}
		
		// From checkpoint 5 the second wall is moved through its local rather than world Y, then
		// hidden.
		if (currCheckPt >= 5){
			wallMove2.transform.setLocalPositionY(-0.8f);
			wallMove2.SetActive(false);
		}
				
		// Worked cases: checkpoint 0 keeps ground1, plateform1 and Lift1. Checkpoint 5 keeps
		// ground4, plateform4, plateform5, Lift4 and Lift5. Checkpoint 16 keeps ground10,
		// plateform10, finalPlateform, Lift10 and FinalLift.
		switch (currCheckPt)
		{
			//0
			case 0:				
				//Hide the others
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//1
			case 1:
				
				//hide others
				ground1.SetActive(false);
				// Checkpoint 1 keeps ground2 together with plateform1, plateform2, Lift1 and
				// Lift2.
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//2
			case 2:		
				//hide others
				ground2.SetActive(false);
				// Checkpoint 2 keeps ground1, not ground2, alongside plateform2 and Lift2.
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//3
			case 3:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//4
			case 4:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//5
			case 5:
				//hide others
				ground1.SetActive(false);
				// Grounds match case 4, leaving ground4; unlike case 4, plateform5 is left out of
				// the hiding list here.
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				finalPlateform.SetActive(false);
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//6
			case 6:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				// Checkpoint 6 keeps ground5, plateform5, plateform6, Lift5 and Lift6.
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5_2.SetActive(false);				
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
			break;
			
			//7
			case 7:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
				// From checkpoint 7 every case switches savePoint6 off.
				savePoint6.SetActive(false);
				
			break;
			
			//8
			case 8:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				
				// Checkpoint 8 switches savePoint6 and savePoint7 off and savePoint8 on; cases 9
				// to 16 repeat this and add their own save points.
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				
			break;
			
			//9
			case 9:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				
			break;
			
			//10
			case 10:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				// Checkpoint 10 keeps ground6, plateform6_2 and plateform9, with Lift6_2 and
				// Lift9.
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				savePoint9.SetActive(false);
				savePoint10.SetActive(true);
				
			break;
			
			//11
			case 11:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				savePoint9.SetActive(false);
				savePoint10.SetActive(true);
				
			break;
			
			//12
			case 12:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				savePoint9.SetActive(false);
				savePoint10.SetActive(true);
				// savePoint11 is switched off from checkpoint 12 on.
				savePoint11.SetActive(false);
				
			break;
			
			//13
			case 13:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground8.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint7.SetActive(false);
				savePoint8.SetActive(true);
				savePoint10.SetActive(true);
				savePoint9.SetActive(false);
				savePoint11.SetActive(false);
				savePoint12.SetActive(false);
				// From checkpoint 13, savePoint12 is off and savePoint13 is on; cases 14 to 16
				// keep that pattern.
				savePoint13.SetActive(true);
				
			break;
			
			//14
			case 14:
				
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform9.SetActive(false);
				plateform10.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift9.SetActive(false);
				Lift10.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint8.SetActive(true);
				savePoint7.SetActive(false);
				savePoint10.SetActive(true);
				savePoint9.SetActive(false);
				savePoint13.SetActive(true);
				savePoint11.SetActive(false);
				savePoint14.SetActive(true);
				savePoint12.SetActive(false);
				
			break;
			
			//15
			case 15:
				
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground9.SetActive(false);
				ground10.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				finalPlateform.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				FinalLift.SetActive(false);
				savePoint6.SetActive(false);
				savePoint8.SetActive(true);
				savePoint7.SetActive(false);
				savePoint10.SetActive(true);
				savePoint9.SetActive(false);
				savePoint13.SetActive(true);
				savePoint11.SetActive(false);
				savePoint14.SetActive(true);
				savePoint12.SetActive(false);
				savePoint15.SetActive(true);
				
			break;
			
			//16
			case 16:
				//hide others
				ground1.SetActive(false);
				ground2.SetActive(false);
				ground3.SetActive(false);
				ground4.SetActive(false);
				ground5.SetActive(false);
				ground6.SetActive(false);
				ground7.SetActive(false);
				ground8.SetActive(false);
				// Checkpoint 16 hides ground1 to ground9 only, leaving ground10.
				ground9.SetActive(false);
				
				plateform1.SetActive(false);
				plateform2.SetActive(false);
				plateform3.SetActive(false);
				plateform4.SetActive(false);
				plateform5.SetActive(false);
				plateform5_2.SetActive(false);
				plateform6.SetActive(false);
				plateform6_2.SetActive(false);
				plateform7.SetActive(false);
				plateform7_2.SetActive(false);
				plateform8.SetActive(false);
				plateform8_2.SetActive(false);
				plateform9.SetActive(false);
				plateform9_2.SetActive(false);
				
				Lift1.SetActive(false);
				Lift2.SetActive(false);
				Lift3.SetActive(false);
				Lift4.SetActive(false);
				Lift5.SetActive(false);
				Lift5_2.SetActive(false);
				Lift6.SetActive(false);
				Lift6_2.SetActive(false);
				Lift7.SetActive(false);
				Lift7_2.SetActive(false);
				Lift8.SetActive(false);
				Lift8_2.SetActive(false);
				Lift9.SetActive(false);
				Lift9_2.SetActive(false);
				savePoint6.SetActive(false);
				savePoint8.SetActive(true);
				savePoint7.SetActive(false);
				savePoint10.SetActive(true);
				savePoint9.SetActive(false);
				savePoint13.SetActive(true);
				savePoint11.SetActive(false);
				savePoint14.SetActive(true);
				savePoint12.SetActive(false);
				savePoint15.SetActive(true);
				
			break;
		
		}
	}
	
	
	
	private void Awake()
	{
		
	}

	/// <summary>
	/// Setup runs in a fixed order: capture offsets from the scene layout, apply the saved pose,
	/// then rebuild the level for the saved checkpoint.
	/// </summary>
	private void Start ()
	{
		
		
		//******************Whats Added******************
		player = transform.parent.transform;
		playerShadow = GameObject.Find("PlayerKage").gameObject;
		
		//ORIGINAL
		currentRotation = transform.rotation.eulerAngles;
		
		//ADDED
		//direction
		directionStartRotation = PlayerDirection.transform.rotation;
		// Offsets are world-space differences, taken before the player is moved to the saved
		// position below.
		directionLocalPosition = PlayerDirection.transform.position - player.position;
		
		//kage
		KageCurrentRotation = playerShadow.transform.eulerAngles;
		kageCurrentLocalPosition = playerShadow.transform.position - player.position;
		
		// First measurement; it is taken again below once the saved yaw has swung the child
		// camera.
		currPos = (transform.position - player.transform.position);
		// currForward must be read before the saved yaw is applied below, because it is then
		// turned by that same yaw through a matrix; reading it after the turn would apply the yaw
		// twice.
		currForward = player.forward;
		hasMoved = false;
		
		wallLayer = 10;
		// Single-layer mask: bit 10 set, value 1024.
		wallMask=1 << wallLayer;
		
		//joystick
		uiJoystick = GameObject.Find("JoyStick").GetComponent<UIJoystick>();
	
		//CHECKPOINT
		Vector3 savedPosition = PlayerPrefsX.GetVector3("savedPosition", new Vector3 (2.0f, 0.1f, -0.4f));
		// Calls PlayerPrefsX with the keys savedPosition and savedRotation, passing (2, 0.1, -0.4)
		// and identity as the fallback arguments.
		Quaternion savedRotation = PlayerPrefsX.GetQuaternion("savedRotation", Quaternion.identity);

	    player.transform.position = savedPosition;
		
		
		// Only the saved yaw is applied, about the player's own y axis, so saved pitch and roll
		// are dropped; the camera, as a child, swings round with it.
		player.Rotate(0f,savedRotation.eulerAngles.y,0f);
		// Re-read after the yaw so LateUpdate restores the turned camera orientation.
		currentRotation = transform.rotation.eulerAngles;
		
		
        // Yaw-only rotation built from the same saved angle, so currForward turns exactly as the
        // player did.
        Quaternion savedRot = Quaternion.Euler(0, savedRotation.eulerAngles.y, 0);       
        // Re-measured because the child camera has moved with the player's new position and yaw.
        currPos = (transform.position - player.transform.position);
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, savedRot, Vector3.one);
      	// A TRS with zero translation and unit scale is a pure rotation, so the length is kept;
      	// forward (0, 0, 1) with a saved yaw of 90° becomes (1, 0, 0).
      	currForward = rotationMatrix.MultiplyPoint3x4(currForward);
          
        // Forces the first LateUpdate to snap the camera and shadow to the restored pose.
        hasMoved = true;
		
		//current checkpoint
		displayCurrentFloor(PlayerPrefs.GetInt("currCheckPt", 0));
		
		// Clears any game-over state so Update accepts input from the start.
		GameOver=false;

	}



	//using lateupdate to fix the camera stutter
	void LateUpdate () {
		// Runs after Update, so the roll Update gave the player, and through parenting the camera,
		// is undone before rendering.
		Vector3 ori = transform.eulerAngles;
		Vector3 kageOri = playerShadow.transform.eulerAngles;
		
		// inLift forces the snap every frame, because during a lift Update's branch that raises
		// hasMoved does not run.
		if(hasMoved || inLift){
		ori = currentRotation;
		kageOri=KageCurrentRotation;
		transform.eulerAngles = ori;
		playerShadow.transform.eulerAngles= kageOri;
		transform.position = player.position + currPos;
		// Shadow follows the player's position at its fixed world offset, never its rotation.
		playerShadow.transform.position = player.position + kageCurrentLocalPosition;
		
		// Update raises hasMoved on every frame its branch runs, even with the stick centred, so
		// this clear only takes effect while input is paused.
		hasMoved = false;
		}
		
		// The wall check runs every frame on the final camera position. The pulled-in position is
		// not stored in currPos, so Update restores the full offset next frame.
		Vector3 newPosCam = transform.position;
		CompensateForWalls(player.transform.position, ref newPosCam);
		transform.position = newPosCam;
		
	
	}
	
	
	/// <summary>
	/// Eases this object from fromPos toward toPos with Vector3.SmoothDamp; the velocity carried in
	/// velocityCamSmooth makes successive calls continue one motion.
	/// </summary>
	private void SmoothPosition (Vector3 fromPos, Vector3 toPos)
	{
		transform.position = Vector3.SmoothDamp(fromPos, toPos, ref velocityCamSmooth, camSmoothDampTime);
	}

	/// <summary>
	/// Pulls the camera to where the line from the player first meets a wall (wallMask), so no wall
	/// stands between them.
	/// </summary>
	private void CompensateForWalls (Vector3 fromObject, ref Vector3 toTarget)
	{
		RaycastHit wallHit = new RaycastHit ();
		// Linecast reports the first layer-10 collider along the segment, and with no hit toTarget
		// is left as it was. For example, a wall 3 units along a 5-unit line puts the camera on
		// the wall's surface, 3 units from the player.
		if (Physics.Linecast (fromObject, toTarget, out wallHit, wallMask)) {
			toTarget = wallHit.point;
		}
	}
	
	/// <summary>
	/// Per-frame joystick movement. With a lift, camera animation or game over active, it only
	/// zeroes velocity.
	/// </summary>
	private void Update ()
	{
		if(!inLift && !inCamAnimation && !GameOver){
			
		
		// Puts the camera back at the full stored offset first, so the wall-shortened position
		// LateUpdate left and any roll effect are not captured into currPos below.
		transform.position = player.position + currPos;
		
		float dt = Time.deltaTime;
		float x = uiJoystick.position.x;
		float y = uiJoystick.position.y;
		
		 // Yaw about world Y, so the player's current roll does not tilt the turn; stick x = -1
		 // turns the other way at the same rate.
		 player.Rotate(0f, x * turningSpeed* dt, 0.0f, Space.World);
		
		//for updating the nonforward vector
		 currentRotation = transform.rotation.eulerAngles;

		
		// Re-measured after the yaw, since the child camera was carried round the player by it.
		currPos = (transform.position - player.transform.position);
		// Same angle as the player yaw above, so currForward stays aligned with the turned camera.
		Quaternion currPosRot = Quaternion.Euler(0, x * turningSpeed * dt, 0);
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, currPosRot, Vector3.one);
      	currForward = rotationMatrix.MultiplyPoint3x4(currForward);
		
		// The whole velocity vector is replaced, vertical part included. A stick y of 0.5 with a
		// unit currForward gives 1 unit per second, and y = 0 stops the player.
		player.rigidbody.velocity = currForward* y*  2.0f;
		
		// Roll comes after currentRotation and currPos were captured, so the stored camera pose
		// excludes it and LateUpdate removes its effect on the child camera.
		player.Rotate(rollingSpeed * dt * y, 0.0f, 0.0f);

		// Raised unconditionally, so LateUpdate snaps the camera on every frame this branch runs.
		hasMoved = true;
		}else{
			// Holding velocity at zero every frame keeps the player still while input is paused.
			player.rigidbody.velocity = Vector3.zero;
			
		}
	}
	
	
	/// <summary>
	/// Applies one named push command per call, using the current frame's delta. pushRight and
	/// pushLeft each turn by one frame's worth, 250 × 0.02 = 5° at 50 fps. Any other string only
	/// resets the camera and stops the player.
	/// </summary>
	public void On_TouchDown(string pushPos){
		
		
		if(!inLift && !inCamAnimation){
		//for moving with the camera
		transform.position = player.position + currPos;
		// Stops any joystick velocity before the command, so a touch never adds to earlier motion.
		player.rigidbody.velocity = Vector3.zero;	
		
		// pushRight mirrors Update with x = 1: world-Y yaw, re-capture of the camera pose, and the
		// same turn for currForward.
		if (pushPos == "pushRight"){
			float dt = Time.deltaTime;
			
			player.Rotate(0f, turningSpeed* dt, 0f, Space.World);
			
			//for updating the nonforward vector
			currentRotation = transform.rotation.eulerAngles;
			
			currPos = (transform.position - player.transform.position);
			
			Quaternion currPosRot = Quaternion.Euler(0, turningSpeed * dt, 0);
       		Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, currPosRot, Vector3.one);
    		currForward = rotationMatrix.MultiplyPoint3x4(currForward);
		}
		
		else if (pushPos == "pushLeft"){
			// pushLeft is the same sequence with the angle negated.
			float dt = Time.deltaTime;
			player.Rotate(0f, -1 * turningSpeed * dt, 0.0f, Space.World);
			
			//for updating the nonforward vector
			currentRotation = transform.rotation.eulerAngles;
			currPos = (transform.position - player.transform.position);
			Quaternion currPosRot = Quaternion.Euler(0, -1 * turningSpeed  * dt, 0);
	        Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, currPosRot, Vector3.one);
      		currForward = rotationMatrix.MultiplyPoint3x4(currForward);
			
		}
		
		else if (pushPos == "pushTop"){
			
			// Moves the transform directly rather than through rigidbody velocity: 4 × 0.02 = 0.08
			// units along currForward per call at 50 fps, with a matching roll.
			player.Translate(currForward * movementSpeed * Time.deltaTime, Space.World);
			player.Rotate(rollingSpeed * Time.deltaTime, 0.0f, 0.0f);
			hasMoved = true;
			
		}
		
		}
		// Logged on every call, including ones ignored because of a lift or camera animation.
		Debug.Log("End of touch");
		
		
	}
	
	private void OnEnable ()
	{
	}

	private void OnDisable ()
	{
	}
	
	private void OnDestroy(){
	}
	

}
