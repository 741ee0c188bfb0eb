/*
 * Forces a full garbage collection every frameFreq frames, by default every 30th frame.
 */
using UnityEngine;

class GarbageCollectManager : MonoBehaviour
{
	public int frameFreq = 30;
	
	void Update()
	{
		if (Time.frameCount % frameFreq == 0)
			System.GC.Collect();
	} 
}
