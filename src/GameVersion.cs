/*
 * Whether the full version is bought. Kept across scenes. Nothing in this project buys it, so it
 * stays the lite version.
 */
using UnityEngine;

public class GameVersion : MonoBehaviour
{
	private static GameVersion instance;

	public bool isPurchased = false;

	private void Awake()
	{
		DontDestroyOnLoad(this);
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static GameVersion Instance {
		get { return instance; }
	}
}
