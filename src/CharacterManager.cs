/*
 * Holds the sheeps the player can play and the one chosen. ChangeCharacter shows the chosen
 * sheep's model under the player, hides the others, and hands the model to SheepAnimator and its
 * visuals to PlayerModifiers and RocketBoost. Start shows the character that the save chose.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	private static CharacterManager instance;

	public int currentCharacterIndex;

	/// <summary>
	/// By index: the normal, disco, evil and robot sheep. The scene gives their songs and death
	/// effects.
	/// </summary>
	public CharacterSheep[] sheeps = new CharacterSheep[] {
		new CharacterSheep { name = "NormalSheep", price = 0 },
		new CharacterSheep { name = "DiscoSheep", price = 5000 },
		new CharacterSheep { name = "EvilSheep", price = 10000 },
		new CharacterSheep { name = "RobotSheep", price = 15000 }
	};

	/// <summary>
	/// The models under the player, in the order of sheeps: SheepNormal, SheepDisco, SheepEvil and
	/// SheepRobot.
	/// </summary>
	public GameObject[] sheepModels;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		ChangeCharacter(currentCharacterIndex);
	}

	public void ChangeCharacter(int index)
	{
		currentCharacterIndex = index;

		for (int i = 0; i < sheepModels.Length; i++)
		{
			sheepModels[i].SetActiveRecursively(i == index);
		}

		SheepAnimator.Instance.root = sheepModels[index];
		PlayerModifiers.Instance.InitVisual(index);
		RocketBoost.Instance.InitVisual(index);
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static CharacterManager Instance {
		get { return instance; }
	}
}
