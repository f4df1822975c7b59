/*
 * Builds the level at load time. It lays out a square grid of randomly chosen, randomly rotated
 * map tiles, a ring of border pieces around it, and a random building on each object tagged
 * BuildPoint. All the work is in Awake, which Unity runs before any Start.
 */
using System;
using UnityEngine;

[Serializable]
public class MapOnController : MonoBehaviour
{
	public GameObject[] MapObjs;

	/// <summary>
	/// Tile edge length. gridHalfx and gridHalfz count tiles on each side of the origin, so the
	/// defaults give a 4 by 4 grid.
	/// </summary>
	public int gridSize;

	public int gridHalfx;

	public int gridHalfz;

	public GameObject MapEndObj;

	public GameObject[] BuildingObjs;

	public MapOnController()
	{
		gridSize = 200;
		gridHalfx = 2;
		gridHalfz = 2;
	}

	public virtual void Awake()
	{
		int row = 0;
		while (row < gridHalfz * 2)
		{
			int column = 0;
			while (column < gridHalfx * 2)
			{
				int mapIndex = UnityEngine.Random.Range(0, MapObjs.Length);
				UnityEngine.Quaternion mapRotation = UnityEngine.Quaternion.identity;
				int mapDirection = UnityEngine.Random.Range(0, 4);
				if (mapDirection == 0)
				{
					mapRotation.eulerAngles = new Vector3(0, 0, 0);
				}
				else if (mapDirection == 1)
				{
					mapRotation.eulerAngles = new Vector3(0, 90, 0);
				}
				else if (mapDirection == 2)
				{
					mapRotation.eulerAngles = new Vector3(0, 180, 0);
				}
				else if (mapDirection == 3)
				{
					mapRotation.eulerAngles = new Vector3(0, 270, 0);
				}
				// Tile centres start half a tile plus (gridHalf - 1) tiles from the origin. With
				// 200 and 2, x takes -300, -100, 100 and 300, so the grid spans -400 to 400.
				UnityEngine.Object.Instantiate(MapObjs[mapIndex], new Vector3(-(gridSize / 2 + gridSize * (gridHalfx - 1)) + gridSize * column, 0, -(gridSize / 2 + gridSize * (gridHalfz - 1)) + gridSize * row), mapRotation);
				column++;
			}
			row++;
		}
		int edgeX = 0;
		while (edgeX < gridHalfx * 2)
		{
			UnityEngine.Quaternion edgeRotationX = UnityEngine.Quaternion.identity;
			edgeRotationX.eulerAngles = new Vector3(0, 90, 0);
			// Border pieces go at z = ±gridSize * gridHalfz (±400 by default) beside each column,
			// turned 90 and 270 degrees. The next loop does the same on the x sides with 180 and 0
			// degrees.
			UnityEngine.Object.Instantiate(MapEndObj, new Vector3(-(gridSize / 2 + gridSize * (gridHalfx - 1)) + gridSize * edgeX, 0, gridSize * gridHalfz), edgeRotationX);
			edgeRotationX.eulerAngles = new Vector3(0, 270, 0);
			UnityEngine.Object.Instantiate(MapEndObj, new Vector3(-(gridSize / 2 + gridSize * (gridHalfx - 1)) + gridSize * edgeX, 0, -1 * gridSize * gridHalfz), edgeRotationX);
			edgeX++;
		}
		int edgeZ = 0;
		while (edgeZ < gridHalfz * 2)
		{
			UnityEngine.Quaternion edgeRotationZ = UnityEngine.Quaternion.identity;
			edgeRotationZ.eulerAngles = new Vector3(0, 180, 0);
			UnityEngine.Object.Instantiate(MapEndObj, new Vector3(gridSize * gridHalfx, 0, -(gridSize / 2 + gridSize * (gridHalfz - 1)) + gridSize * edgeZ), edgeRotationZ);
			edgeRotationZ.eulerAngles = new Vector3(0, 0, 0);
			UnityEngine.Object.Instantiate(MapEndObj, new Vector3(-1 * gridSize * gridHalfx, 0, -(gridSize / 2 + gridSize * (gridHalfz - 1)) + gridSize * edgeZ), edgeRotationZ);
			edgeZ++;
		}
		// Searched only after the tiles are instantiated. Each point found gets one random
		// building with a random quarter-turn rotation.
		GameObject[] buildPoints = UnityEngine.GameObject.FindGameObjectsWithTag("BuildPoint");
		for (int i = 0; i < buildPoints.Length; i++)
		{
			int buildingIndex = UnityEngine.Random.Range(0, BuildingObjs.Length);
			UnityEngine.Quaternion buildingRotation = UnityEngine.Quaternion.identity;
			int buildingDirection = UnityEngine.Random.Range(0, 4);
			if (buildingDirection == 0)
			{
				buildingRotation.eulerAngles = new Vector3(0, 0, 0);
			}
			else if (buildingDirection == 1)
			{
				buildingRotation.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (buildingDirection == 2)
			{
				buildingRotation.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (buildingDirection == 3)
			{
				buildingRotation.eulerAngles = new Vector3(0, 270, 0);
			}
			UnityEngine.Object.Instantiate(BuildingObjs[buildingIndex], buildPoints[i].transform.position, buildingRotation);
		}
	}

	public virtual void Update()
	{
	}
}
