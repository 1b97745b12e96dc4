/*
 * Holds the data for one box-shaped zone: the min and max corners, a cubemap and its capture
 * position, a convex flag, and a list of neighboring zones filled through addNeighbor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zone {

	private Vector3 BBoxMin; 
	private Vector3 BBoxMax;
    private Vector3 CubeMapPos;

	private Cubemap cubeMap;

	private List<Zone> neighBor;
	private bool isConvexZone;

	/// <summary>
	/// The zone stores the passed cubemap reference in its field.
	/// </summary>
	public Zone(Vector3 min, Vector3 max, Vector3 cubemappos, ref Cubemap cubemap, bool isConvex)
	{
		BBoxMin = min;
		BBoxMax = max;
        CubeMapPos = cubemappos;
		cubeMap = cubemap;
		neighBor = new List<Zone>();
		isConvexZone = isConvex;

	}

	public Cubemap CubeMap
	{
		get
		{
			return cubeMap;
		}
	}

	public List<Zone> Neighbor
	{
		get
		{
			return neighBor;
		}
	}

    public Vector3 CMPos
    {
        get
        {
            return CubeMapPos;
        }
    }

	public Vector3 BBMin
	{
		get
		{
			return BBoxMin;
		}
	}

	public Vector3 BBMax
	{
		get
		{
			return BBoxMax;
		}
	}

	public bool IsConvexZone
	{
		get
		{
			return isConvexZone;
		}
	}
	
	/// <summary>
	/// Adds the link in one direction only and does not check for duplicates; the other zone's list
	/// is unchanged.
	/// </summary>
	public void addNeighbor(Zone zone)
	{
		neighBor.Add(zone);
	}
}
