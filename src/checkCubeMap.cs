/*
 * Blends two cubemaps on the material of the object named "Ground" as this object moves through a
 * small chain of zones. Start builds three fixed zones, picks the current and target zone, and
 * sends their cubemaps, bounding boxes and cubemap positions to shader properties. Each Update
 * picks as the target the neighbor whose direction best matches this object's offset from the
 * current cubemap. It then projects the position onto the line between the two cubemap centres to
 * set "_BlendCubeMap", and makes the target current once the position passes the blend band. When
 * the object is 12 units or more from both cubemaps, "_UseCubeMap" is set to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class checkCubeMap : MonoBehaviour {

	/// <summary>
	/// CubeMap1Copy holds the current zone's cubemap position from the last zone change, and Update
	/// compares CubeMap1 with it to see that currentZone has changed.
	/// </summary>
	private Vector3 CubeMap1, CubeMap1Copy;
	private Vector3 CubeMap2;
	
	private GameObject ground;
	private Vector3 Cube1Cube2;
	private float distanceC1C2;
	/// <summary>
	/// Half-width of the blend band around the midpoint between the two cubemaps; 1.5 gives a band
	/// 3 units wide, which matches the division by 3 in Update.
	/// </summary>
	private float offsetBlendCubemap;
	private bool useCubeMap;

	private List<Zone> ZonesInfo;
	/// <summary>
	/// copyGoingToZone is this frame's best neighbor; goingToZone is replaced by it, and the
	/// material updated, only when their cubemap positions differ.
	/// </summary>
	private Zone currentZone, goingToZone, copyGoingToZone, inViewSight, previousViewSight;
	private float currProjectedVal;
	/// <summary>
	/// Smallest angle found this frame between the controller's forward and a neighbor's direction;
	/// it is reset to 180 after each scan so that any neighbor can win the next one.
	/// </summary>
	private float minAngle;
	public Cubemap cubeMapA, cubeMapB, cubeMapC;
	private bool inViewSightBool;
	private bool isFirstTime;
	private FirstPersonController fpc;

	/// <summary>
	/// Z1 and Z2 share one bounding box but have different cubemap positions, and the links form
	/// the chain Z1–Z2–Z3, so only Z2 has two neighbors.
	/// </summary>
	public void createZone(ref List<Zone> list) {

		Zone Z1 = new Zone (new Vector3 (-7.05f, -1.7f, -13.35f),new Vector3 (15.5f, 4f,-2.5f),new Vector3 (-2.8f,-0.15f,-8f), ref cubeMapA,true);
		Zone Z2 = new Zone (new Vector3 (-7.05f, -1.7f, -13.35f),new Vector3 (15.5f, 4f,-2.5f),new Vector3 (9.5f,-0.15f,-8f), ref cubeMapB,false);
		Zone Z3 = new Zone (new Vector3 (3.81f, -1.7f, -24.6f),new Vector3 (15.5f, 4f,-2.50f),new Vector3 (9.5f,-0.15f,-18.6f), ref cubeMapC,true);

		Z1.addNeighbor(Z2);
		Z2.addNeighbor(Z1);
		Z2.addNeighbor(Z3);
		Z3.addNeighbor(Z2);

		currentZone = Z1;
		goingToZone = Z2;

		CubeMap1 = currentZone.CMPos;
		CubeMap1Copy = CubeMap1;
		CubeMap2 = Z2.CMPos;

		// From Z1 to Z2 this is (12.3, 0, 0), so Start sets distanceC1C2 to 12.3.
		Cube1Cube2 = CubeMap2 - CubeMap1;

		list.Add (Z1);
		list.Add (Z2);
		list.Add (Z3);
	}

	void setShaderParam () {
		ground.GetComponent<Renderer>().material.SetTexture ("_Cube", currentZone.CubeMap);
		ground.GetComponent<Renderer>().material.SetTexture ("_Cube2", goingToZone.CubeMap);
		
		ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin", currentZone.BBMin);
		ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax", currentZone.BBMax);
		ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin2", goingToZone.BBMin);
		ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax2", goingToZone.BBMax);
		
		ground.GetComponent<Renderer>().material.SetVector ("_CubemapPositionWS", currentZone.CMPos);
		ground.GetComponent<Renderer>().material.SetVector ("_CubemapPositionWS2", goingToZone.CMPos);
	
	}

	// Use this for initialization
	void Start () {

		minAngle = 180f;
		isFirstTime = true;
		ZonesInfo = new List<Zone>();
		inViewSight = null;
		previousViewSight = null;
		inViewSightBool = false;
		createZone (ref ZonesInfo);
		currProjectedVal = 0f;

		// setShaderParam needs ground found here and both zones already set by createZone.
		ground = GameObject.Find ("Ground").gameObject;
		setShaderParam ();
		distanceC1C2 = Cube1Cube2.magnitude;
		offsetBlendCubemap = 1.5f;
		useCubeMap = true;	

		//FIRST PERSON CONTROLLER
		fpc = Camera.main.GetComponent<FirstPersonController> ();
	}

	void Update () {

		CubeMap1 = currentZone.CMPos;
		currProjectedVal = 0f;

		// This branch runs on the first Update after the final else below has made goingToZone
		// current; it picks the new target by the largest absolute projection.
		if(CubeMap1 != CubeMap1Copy) {
			
			Debug.Log ("Arrive new zone = " + CubeMap1);
			foreach(Zone z in currentZone.Neighbor) {
				
				Debug.Log ("HAS NEIGHTBOR");
				Cube1Cube2 = z.CMPos - CubeMap1;
				float tmp = Mathf.Abs(Vector3.Dot(transform.position - CubeMap1, Cube1Cube2.normalized));
				
				if( tmp > currProjectedVal) {
					CubeMap2 = z.CMPos;
					goingToZone = z;
					currProjectedVal = tmp;
				}	
			}
			
			copyGoingToZone = goingToZone;
			CubeMap1Copy = CubeMap1;
			currProjectedVal = 0f;
			
			Debug.Log ("going to zone : " + goingToZone.CMPos);
			ground.GetComponent<Renderer>().material.SetTexture ("_Cube", currentZone.CubeMap);
			ground.GetComponent<Renderer>().material.SetTexture ("_Cube2", goingToZone.CubeMap);
			
			ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin", currentZone.BBMin);
			ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax", currentZone.BBMax);
			ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin2", goingToZone.BBMin);
			ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax2", goingToZone.BBMax);
			
			ground.GetComponent<Renderer>().material.SetVector ("_CubemapPositionWS", currentZone.CMPos);
			ground.GetComponent<Renderer>().material.SetVector ("_CubemapPositionWS2", goingToZone.CMPos);
			
			Cube1Cube2 = CubeMap2 - CubeMap1;
			distanceC1C2 = Cube1Cube2.magnitude;
			
		}else if(currentZone.Neighbor.Count > 1){
			
			foreach(Zone z in currentZone.Neighbor){
				
				Cube1Cube2 = z.CMPos - CubeMap1;
				float tmp = Mathf.Abs(Vector3.Dot(transform.position - CubeMap1, Cube1Cube2.normalized));

				if(tmp > currProjectedVal) {
					CubeMap2 = z.CMPos;
					copyGoingToZone = z;
					currProjectedVal = tmp;
				}

				if(!currentZone.IsConvexZone)
				{
					if(Vector3.Angle (fpc.CurrForward, Cube1Cube2) < minAngle) {
						inViewSight = z;
						minAngle = Vector3.Angle(fpc.CurrForward, Cube1Cube2);
					}
				}
				else
				{
					inViewSight = copyGoingToZone;
				}
				
			}

			currProjectedVal = 0f;
			minAngle = 180f;

			Cube1Cube2 = CubeMap2 - CubeMap1;

			// Gives previousViewSight a value before the comparison further down.
			if(isFirstTime) {
				previousViewSight = inViewSight;
				isFirstTime = false;
			}

			if(copyGoingToZone.CMPos != goingToZone.CMPos) {

				Debug.Log ("change cubemap2 = " + copyGoingToZone.CMPos);
				ground.GetComponent<Renderer>().material.SetTexture ("_Cube2", copyGoingToZone.CubeMap);
				ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin2", copyGoingToZone.BBMin);
				ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax2", copyGoingToZone.BBMax);
				ground.GetComponent<Renderer>().material.SetVector ("_CubemapPositionWS2", copyGoingToZone.CMPos);
				goingToZone = copyGoingToZone;
				
			}

			if(!currentZone.IsConvexZone)
			{
				// While the zone in view matches the stored one, the first bounding box is set
				// once to that zone's box, and inViewSightBool blocks repeats; when they differ
				// after a set, the stored zone is updated and the flag cleared.
				if(inViewSight.CMPos == previousViewSight.CMPos) {

					if(!inViewSightBool) {
						Debug.Log ("No obstacles and MODIFY CUBEMAP1 = " + inViewSight.CMPos);
						ground.GetComponent<Renderer>().material.SetVector ("_BBoxMin", inViewSight.BBMin);
						ground.GetComponent<Renderer>().material.SetVector ("_BBoxMax", inViewSight.BBMax);
						inViewSightBool = true;
					}
					
				}else if(inViewSightBool){
					previousViewSight = inViewSight;
					inViewSightBool = false;
				}
			}

		}

		// Cubemaps are used only within 12 units of either cubemap centre.
		if( Vector3.Distance(transform.position, CubeMap1) < 12f
		   || Vector3.Distance (transform.position, CubeMap2) < 12f) {

			if(!useCubeMap) {
				useCubeMap = true;
				ground.GetComponent<Renderer>().material.SetFloat ("_UseCubeMap", 1f);
			}

			Debug.Log ("Cube 1 = " + CubeMap1 + " and Cube 2 = " + CubeMap2);
		// Example with distance 12.3 and offset 1.5: a projection below 4.65 gives blend 0; from
		// 4.65 to 7.65 the blend rises linearly, so 6.15 gives (6.15−4.65)/3 = 0.5; from 7.65 on
		// the target becomes current with blend 1.
		if(Vector3.Dot(transform.position - CubeMap1, Cube1Cube2.normalized) < distanceC1C2/2f -offsetBlendCubemap) {
				ground.GetComponent<Renderer>().material.SetFloat ("_BlendCubeMap", 0f);
			}
			else if(Vector3.Dot(transform.position - CubeMap1, Cube1Cube2.normalized) < (distanceC1C2/2f  + offsetBlendCubemap))
			{
				
				ground.GetComponent<Renderer>().material.SetFloat ("_BlendCubeMap", (Vector3.Dot(transform.position - CubeMap1, Cube1Cube2.normalized) - (distanceC1C2/2f  - offsetBlendCubemap))/3);
				
			} else {
				
				currentZone = goingToZone;
				Debug.Log ("Arrive to cubemap = " + currentZone.CMPos);
				ground.GetComponent<Renderer>().material.SetFloat ("_BlendCubeMap", 1.0f);
				
			}
		} else {
			// Setting useCubeMap to false lets the branch above send 1 once, on return into range;
			// 0 is sent every frame while out of range.
			useCubeMap = false;
			ground.GetComponent<Renderer>().material.SetFloat ("_UseCubeMap", 0f);
		}	
	}
}
