/*
 * Spawns background pieces from the object pool under this object while GameMaster's distance lies
 * inside each SpawnableObject's distance window. Each entry keeps its own last position, so a new
 * piece steps a random amount along x from the previous one. Its y and z are random offsets around
 * the fixed spawn position. Initialise rewinds those positions and returns the ObjectDestroy
 * children to the pool for a new run.
 */
using UnityEngine;

[System.Serializable]
public class SpawnableObject 
{
	public float startDistance;
	public float endDistance;
	public Vector3 SpawnPosition;
	public Vector3 spawnRotation;
	public GameObject[] objectPrefabs;
	
	/// <summary>
	/// Compared with the generator's total child count, which all entries share, not with this
	/// entry's own spawns.
	/// </summary>
	public int maximumObjectToSpawn = 10;
	private int spawnedObjects;
	
	public int index;
	
	
	public float offsetMinX;
	public float offsetMaxX;
	public float offsetMinY;
	public float offsetMaxY;
	public float offsetMinZ;
	public float offsetMaxZ;
	
	/// <summary>
	/// Chain anchor: each spawn's x is stepped from here.
	/// </summary>
	private Vector3 lastObjectPos;

	/// <summary>
	/// gets the object count which have been spawned
	/// </summary>
	public int SpawnedObjects
	{
		get{return spawnedObjects;}
		set{spawnedObjects = value;}
	}
	
	public Vector3 LastObjectPos
	{
		get{return lastObjectPos;}
		set{lastObjectPos = value;}
	}
}
/// <summary>
/// A way to generate Background objects on runtime
/// </summary>
public class EnvironmentGenerator : MonoBehaviour {

	public SpawnableObject[] spawnableObjects;
	public GameObject destroyRef;

	/// <summary>
	/// A reference to the game master, so we check the player distance
	/// </summary>
	GameMaster masterScript;

	void Awake()
	{
		// Needs a scene object named "_GameMaster" that carries a GameMaster component.
		masterScript = GameObject.Find("_GameMaster").GetComponent<GameMaster>();	

		foreach(SpawnableObject so in spawnableObjects)
		{
			so.LastObjectPos = so.SpawnPosition;
		}
	}

	void LateUpdate()
	{
		foreach(SpawnableObject so in spawnableObjects)
		{
			// At most one spawn per entry per frame; each entry rechecks childCount, so it sees
			// pieces parented by earlier entries. SpawnedObjects is incremented even when the pool
			// returns null.
			if(masterScript.CurrentDistance >= so.startDistance && masterScript.CurrentDistance <= so.endDistance && transform.childCount < so.maximumObjectToSpawn )
			{
				SpawnObject(so);
				so.SpawnedObjects++;
			}
		}
	}

	void SpawnObject(SpawnableObject so)
	{	

		// With int arguments, Random.Range excludes the upper bound, giving indices 0 to Length-1.
		int ind =  Random.Range(0,so.objectPrefabs.Length);	

		if(ind > so.objectPrefabs.Length - 1)
		{
			ind = so.objectPrefabs.Length-1;
		}

		Vector3 objectPosition = so.LastObjectPos;

		// x accumulates from the last piece, for example last x 40 with offsets 5 to 10 gives 45
		// to 50. y and z do not accumulate.
		objectPosition.x += Random.Range(so.offsetMinX,so.offsetMaxX);
		objectPosition.y = so.SpawnPosition.y + Random.Range(so.offsetMinY,so.offsetMaxY);
		objectPosition.z = so.SpawnPosition.z + Random.Range(so.offsetMinZ,so.offsetMaxZ);

		GameObject obj = ObjectPool.instance.GetObjectForType(so.objectPrefabs[ind].name, objectPosition,true);
		
		if(obj != null)
		{
			obj.transform.rotation = Quaternion.Euler(so.spawnRotation);
			obj.name = so.objectPrefabs[ind].name;
			// Parenting here makes the piece count toward the childCount cap in LateUpdate.
			obj.transform.parent = this.gameObject.transform;
			//Set the last position of our spawned object
			so.LastObjectPos = objectPosition;
		}
	}

	/// <summary>
	/// reset some vector3 position parameters 
	/// </summary>
	public void Initialise()
	{
		foreach(SpawnableObject so in spawnableObjects)
		{
			so.LastObjectPos = so.SpawnPosition;		
		}

		// GetComponentsInChildren also searches this object itself, hence the check that skips it.
		ObjectDestroy[] objects = this.GetComponentsInChildren<ObjectDestroy>();
		foreach(ObjectDestroy obj in objects)
		{
			if(obj.gameObject != this.gameObject)
			{
				ObjectPool.instance.PoolObject(obj.gameObject);
			}
		}
	}


}
