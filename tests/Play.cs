using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a run of the program on a scene, with a new save folder, and drives it with the
/// example's commands, returning what they printed.
/// </summary>
static class Play
{
	public static void Start(string scene, Action beforeLoad = null)
	{
		Host.Reset();
		iXHighScoreBinding.Clear();
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"))).FullName;
		UnityEngine.Random.seed = 3;
		Scenes.Register();
		if (beforeLoad != null)
			beforeLoad();
		Host.Load(scene);
	}

	public static string Run(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			foreach (string line in lines)
				printed.Write(Commands.Run(line));
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Host.Objects)
			if (go.name == name)
				return go;
		return null;
	}

	public static GameMaster Master { get { return GameMaster.Instance; } }

	public static Transform Player { get { return GameMaster.Instance.playerPrefab.transform; } }

	public static CharacterMotorMovement Movement { get { return CharacterMotorC.Instance.movement; } }

	public static Achievement Deed(string name)
	{
		return AchievementManager.Instance.Achievements.First(deed => deed.Name == name);
	}

	/// <summary>
	/// Holds the sheep high above the platforms and coins, where nothing touches it.
	/// </summary>
	public static void Lift()
	{
		Player.position = new Vector3(Player.position.x, 100, 0);
		Movement.velocity = Vector3.zero;
		Movement.gravity = 0;
	}

	/// <summary>
	/// Takes an object of the pool to a place, as a generator would, and runs a frame.
	/// </summary>
	public static GameObject Place(string prefab, Vector3 position)
	{
		GameObject go = ObjectPool.instance.GetObjectForType(prefab, position, true);
		Host.Frame();
		return go;
	}
}
