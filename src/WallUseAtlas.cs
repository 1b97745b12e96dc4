using UnityEngine;


public class WallUseAtlas : MonoBehaviour 
{
	// Update is called once per frame
	void Update () {
	
	}
}
