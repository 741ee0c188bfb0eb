using UnityEngine;

/// <summary>
/// One sheep the player can play: its name (the save keys use it), whether it is bought, its
/// price in coins, and the theme song and death effect that the scene gives.
/// </summary>
[System.Serializable]
public class CharacterSheep
{
	public string name;
	public bool bought;
	public int price;
	public AudioClip themeSong;
	public GameObject deathPrefab;
}
