/*
 * Parses one stage's JSON text into flat arrays for floors, obstacles, items and carnival points,
 * plus the stage's speed, theme, background and endpoint. Each node group is stored as parallel
 * arrays that share one index. So floorIDs[i], floorPositions[i], floorMovementTypes[i] and
 * floorMovementParams[i] all describe the same floor, and the same holds for the obstacle and item
 * groups.
 */
using UnityEngine;
using LitJson;

public struct OnceStageData {
	public int stageSpeed;
	public int themeID;
	public int backgroudOrder;
	public int endpointPosition;
	
	public int[] floorIDs;
	public Vector2[] floorPositions;
	public int[] floorMovementTypes;
	public float[][] floorMovementParams;
	
	public int[] obstacleIDs;
	public Vector2[] obstaclePositions;
	public int[] obstacleCustomTheme;
	public string[] obstacleCustonState;
	public int[] obstacleSpringDistance;
	public int[] obstacleMovementTypes;
	public float[][] obstacleMovementParams;
	
	public int[] itemIDs;
	public Vector2[] itemPositions;
	public int[] itemGroups;
	public int[] itemMovementTypes;
	public float[][] itemMovementParams;

	public Vector2[] carnivalPositions;
	
	public OnceStageData(string jsonString) {
		JSONNode jasonString = LitJson.JSON.Parse(jsonString);
		
		stageSpeed = jasonString["speed"].AsInt;
		themeID = jasonString["theme"].AsInt;
		backgroudOrder = jasonString["background"].AsInt;
		endpointPosition = jasonString["endpoint"].AsInt;
		
		// Every node uses short keys: i for id, x and y for position, t for movement type, and p
		// for a list of movement parameters.
		JSONArray floorArray = jasonString["nodesFloor"].AsArray;
		int floorArrayCount = floorArray.Count;
		
		floorIDs = new int[floorArrayCount];
		floorPositions = new Vector2[floorArrayCount];
		floorMovementTypes = new int[floorArrayCount];
		floorMovementParams = new float[floorArrayCount][];
		
		// One loop index fills all four floor arrays at the same position.
		for(int i = 0; i < floorArrayCount; i++)
		{
			floorIDs[i] = floorArray[i]["i"].AsInt;
			floorPositions[i] = new Vector2(floorArray[i]["x"].AsFloat,floorArray[i]["y"].AsFloat);
			floorMovementTypes[i] = floorArray[i]["t"].AsInt;
			
			JSONArray floorParams = floorArray[i]["p"].AsArray;
			// Each node gets its own parameter array sized to its p list, so lengths can differ
			// between nodes; a node with p [10, 2.5] gets a two-element array.
			floorMovementParams[i] = new float[floorParams.Count];
			for (int j = 0; j < floorMovementParams[i].Length; j++) {
				floorMovementParams[i][j] = floorParams[j].AsFloat;
			}
		}
		
		JSONArray obstacleArray = jasonString["nodesObstacle"].AsArray;
		int obstacleArrayCount = obstacleArray.Count;
		
		obstacleIDs = new int[obstacleArrayCount];
		obstaclePositions = new Vector2[obstacleArrayCount];
		obstacleCustomTheme = new int[obstacleArrayCount];
		obstacleCustonState = new string[obstacleArrayCount];
		obstacleSpringDistance = new int[obstacleArrayCount];
		obstacleMovementTypes = new int[obstacleArrayCount];
		obstacleMovementParams = new float[obstacleArrayCount][];
		
		for(int i = 0; i < obstacleArrayCount; i++)
		{
			obstacleIDs[i] = obstacleArray[i]["i"].AsInt;

			obstaclePositions[i] = new Vector2(obstacleArray[i]["x"].AsFloat,obstacleArray[i]["y"].AsFloat);

			// Obstacles also carry s (stored as obstacleSpringDistance), cs (a custom state kept
			// as text) and c (a custom theme).
			obstacleSpringDistance[i] = obstacleArray[i]["s"].AsInt;

			obstacleMovementTypes[i] = obstacleArray[i]["t"].AsInt;
			
			obstacleCustonState[i] = obstacleArray[i]["cs"].ToString();

			// An empty c value is stored as -1, marking no custom theme; otherwise the number is
			// read.
			if (string.IsNullOrEmpty(obstacleArray[i]["c"].ToString())) {
				obstacleCustomTheme[i] = -1;
			}
			else {
				obstacleCustomTheme[i] = obstacleArray[i]["c"].AsInt;
			}
			
			JSONArray obstacleParams = obstacleArray[i]["p"].AsArray;
			obstacleMovementParams[i] = new float[obstacleParams.Count];
			for (int j = 0; j < obstacleMovementParams[i].Length; j++) {
				obstacleMovementParams[i][j] = obstacleParams[j].AsFloat;
			}
		}
		
		JSONArray itemArray = jasonString["nodesItem"].AsArray;
		int itemArrayCount = itemArray.Count;
		
		itemIDs = new int[itemArrayCount];
		itemPositions = new Vector2[itemArrayCount];
		itemGroups = new int[itemArrayCount];
		itemMovementTypes = new int[itemArrayCount];
		itemMovementParams = new float[itemArrayCount][];
		
		for(int i = 0; i < itemArrayCount; i++)
		{
			itemIDs[i] = itemArray[i]["i"].AsInt;
			itemPositions[i] = new Vector2(itemArray[i]["x"].AsFloat,itemArray[i]["y"].AsFloat);
			// Items also carry a group number under g.
			itemGroups[i] = itemArray[i]["g"].AsInt;
			itemMovementTypes[i] = itemArray[i]["t"].AsInt;
			
			JSONArray itemParams = itemArray[i]["p"].AsArray;
			itemMovementParams[i] = new float[itemParams.Count];
			for (int j = 0; j < itemMovementParams[i].Length; j++) {
				itemMovementParams[i][j] = itemParams[j].AsFloat;
			}
		}

		// Carnival nodes hold only a position.
		JSONArray carnivalArray = jasonString["nodesCarnival"].AsArray;
		int carnivalArrayCount = carnivalArray.Count;

		carnivalPositions = new Vector2[carnivalArrayCount];

		for(int i = 0; i < carnivalArrayCount; i++)
		{
			carnivalPositions[i] = new Vector2(carnivalArray[i]["x"].AsFloat,carnivalArray[i]["y"].AsFloat);
		}

		float roleBorn = MGameMain.GetInstance().roleBebinPosition.y;
	}
}
