/*
 * A deadly platform of the night ("Deadly traps appears only during apocalypse"): the sheep that
 * touches it dies, unless the rocket boost holds it on the layer that passes through obstacles.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
	public int passThroughLayer = 11;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && other.gameObject.layer != passThroughLayer) {
			GameMaster.Instance.KillSheep();
		}
	}
}
