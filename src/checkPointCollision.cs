using UnityEngine;

/// <summary>
/// On each save point. While the ball is inside, the clock refills and the joystick turns.
/// Entering a save point other than the current one makes it current and saves what the next
/// start resumes from.
/// </summary>
public class checkPointCollision : MonoBehaviour {

	/// <summary>
	/// 0 to 16, set in the scene.
	/// </summary>
	public int checkPointNumber;
	/// <summary>
	/// The wall trap whose running countdown is saved with this save point, if any.
	/// </summary>
	public TriggerCollision triggerCollisionScript;
	private bool isTriggered;

	public bool IsTriggered {
		get { return isTriggered; }
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			Score scoreScript = other.gameObject.GetComponent<Score> ();
			if (PlayerPrefs.GetInt ("currCheckPt", 0) != checkPointNumber) {
				scoreScript.setNewRemainingTimeNumber (checkPointNumber);
				PlayerPrefs.SetInt ("currCheckPt", checkPointNumber);
				PlayerPrefsX.SetVector3 ("savedPosition", other.transform.position);
				PlayerPrefsX.SetQuaternion ("savedRotation", other.transform.rotation);
				PlayerPrefs.SetFloat ("elapsedTime", scoreScript.ElapsedTime);
				PlayerPrefs.SetInt ("currFloor", liftMovement.currFloor);
				if (triggerCollisionScript != null && triggerCollisionScript.TimerLabelActive) {
					PlayerPrefs.SetFloat ("remainingTime", triggerCollisionScript.RemainingTime);
				} else {
					PlayerPrefs.DeleteKey ("remainingTime");
				}
				PlayerPrefs.Save ();
			}
			isTriggered = true;
			scoreScript.InRecharge = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			isTriggered = false;
			other.gameObject.GetComponent<Score> ().InRecharge = false;
		}
	}
}
