/*
 * Turns a held on-screen direction button into a call made every frame. Each button object carries
 * this script, and its name picks which flag a press sets. Releasing clears all flags, and Update
 * forwards each set flag's direction name to FirstPersonController.On_TouchDown.
 */
using UnityEngine;


public class JuujiKey : MonoBehaviour {

    //---------------------------------
    private FirstPersonController firstPersonController;
    private bool pushTop;
    private bool pushRight;
    private bool pushLeft;
    //---------------------------------
    
    
	void Awake () {
        firstPersonController = GameObject.Find("Main Camera").GetComponent<FirstPersonController>();
        pushTop	= false;
		pushRight = false;
		pushLeft = false;

	}

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            switch (gameObject.name)
            {
		case "pushTop":
			pushTop= true;
			pushRight = false;
			pushLeft = false;
			break;
		case "pushRight":
			pushTop=false;
			pushRight = true;
			pushLeft = false;
                    break;
		case "pushLeft":
			pushTop=false;
			pushRight = false;
			pushLeft = true;
                    break;
		// A press on pushBottom sets no flag, so it sends nothing.
		case "pushBottom":
			break;
            }
        }
        else
        {
		pushTop =false;
		pushRight = false;
		pushLeft = false;
        }
    }

	void Update () {
		if (pushTop) {
			firstPersonController.On_TouchDown("pushTop");

		}
		if (pushRight) {
			firstPersonController.On_TouchDown("pushRight");
			
		}
		
		if (pushLeft) {
			firstPersonController.On_TouchDown("pushLeft");
			
		}

	}

}
