/*
 * On every generated object: once the object is left further behind the sheep than
 * distanceBehind, it goes back to the pool, so its generator makes a new one ahead.
 */
using UnityEngine;

public class ObjectDestroy : MonoBehaviour
{
	public float distanceBehind = 30.0f;

	private void Update()
	{
		if (transform.position.x < GameMaster.Instance.playerPrefab.transform.position.x - distanceBehind) {
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
}
