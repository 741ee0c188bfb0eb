/*
 * Keeps a fixed number of inactive copies of each prefab and hands them out instead of
 * instantiating new ones. Start fills each entry's pool, GetObjectForType pops from it, and
 * PoolObject pushes back. Both match objects by name against the prefab name, so pooled objects
 * must keep that name. An object with no matching entry, or with no free slot, is destroyed.
 */
using UnityEngine;

[AddComponentMenu("Gameplay/ObjectPool")]
public class ObjectPool : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable, so it points to the most recently enabled pool.
	/// </summary>
	public static ObjectPool instance { get; private set; }
	
	public ObjectPoolEntry[] Entries;
	
	protected GameObject ContainerObject;
	
	[System.Serializable]
	public class ObjectPoolEntry
	{
		[SerializeField]
		public GameObject Prefab;
		
		[SerializeField]
		public int Count;
		
		[HideInInspector]
		public GameObject[] pool;
		
		/// <summary>
		/// Counts the filled slots. The pool array works as a stack whose top is at objectsInPool -
		/// 1.
		/// </summary>
		[HideInInspector]
		public int objectsInPool;
	}
	
	// Use this for initialization
	private void OnEnable()
	{
		instance = this;
	}
	
	// Use this for initialization
	private void Start()
	{
		ContainerObject = new GameObject("ObjectPool");
		
		for (int i = 0; i < Entries.Length; i++)
		{
			var entry = Entries[i];
			
			entry.pool = new GameObject[entry.Count];
			
			for (int j = 0; j < entry.Count; j++)
			{
				GameObject gameObject = (GameObject) Instantiate(entry.Prefab);
				// Instantiate appends "(Clone)" to the name; resetting it lets PoolObject match
				// this copy to its entry.
				gameObject.name = entry.Prefab.name;
				PoolObject(gameObject);
			}
		}
	}

	public GameObject GetObjectForType(string objectType, Vector3 i_Position, bool onlyPooled)
	{
		for (int i = 0; i < Entries.Length; i++)
		{
			GameObject prefab = Entries[i].Prefab;
			
			if (prefab.name != objectType)
			{
				continue;
			}
			
			if (Entries[i].objectsInPool > 0)
			{
				// Pops the top of the stack: with 3 objects pooled, slot 2 is returned and the
				// count drops to 2.
				GameObject pooledObject = Entries[i].pool[--Entries[i].objectsInPool];
				pooledObject.transform.parent = null;
				pooledObject.transform.position = i_Position;
				pooledObject.SetActiveRecursively(true);
				return pooledObject;
			}
			
			if (!onlyPooled)  // instantiate new object without generation it in pool
			{
				GameObject gameObject = (GameObject) Instantiate(Entries[i].Prefab);
				// The suffix gives a name such as "X(Clone)_not_pooled", which matches no prefab,
				// so PoolObject destroys this object instead of pooling it.
				gameObject.name = gameObject.name + "_not_pooled";
				gameObject.transform.position = i_Position;
				
				return gameObject;
			}
		}
		
		return null;
	}

	public void PoolObject(GameObject obj)
	{
		for (int i = 0; i < Entries.Length; i++)
		{
			if (Entries[i].Prefab.name != obj.name)
			{
				continue;
			}
			
			// Only the first entry with a matching name is used, and a full pool destroys the
			// extra object.
			if (Entries[i].objectsInPool < Entries[i].Count)
			{
				obj.SetActiveRecursively(false);
				obj.transform.parent = ContainerObject.transform;
				
				if (obj.rigidbody != null) 
				{
					obj.rigidbody.velocity = Vector3.zero;
				}
				
				Entries[i].pool[Entries[i].objectsInPool++] = obj;
			}
			else
			{
				Destroy(obj);
			}
			
			return;
		}
		
		// Reached only when no entry has this object's name.
		Destroy(obj);
	}
}
