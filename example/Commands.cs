/*
 * The commands that let a user do what a player does, one a line: wait, click, press a key, drag
 * the world, tap a button, open a panel or popup, click an OnGUI button, type into a field,
 * suspend the application, and show what is on the screen.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Runs one command and returns what it has to print, if anything.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				Host.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
				return null;
			case "click":
				Host.Mouse(true, 0);
				Host.Frame();
				Host.Mouse(false, 0);
				break;
			case "key":
				Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
				break;
			case "drag":
				Drag(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "tap":
				UIButton button = OnScreen<UIButton>(argument);
				if (!button)
					return "No button " + argument + " on the screen\n";
				button.Tap();
				break;
			case "open":
				GameObject shown = Host.Objects.FirstOrDefault(go => go.name == argument);
				if (!shown)
					return "No panel " + argument + "\n";
				shown.SetActiveRecursively(true);
				break;
			case "button":
				Host.ClickGui(argument);
				break;
			case "type":
				string[] parts = argument.Split(new[] { ' ' }, 2);
				string text = parts.Length > 1 ? parts[1] : "";
				int field;
				if (int.TryParse(parts[0].TrimStart('#'), out field))
					Host.Type(field, text);
				else
				{
					SpriteText typedInto = OnScreen<SpriteText>(parts[0]);
					if (!typedInto)
						return "No field " + parts[0] + " on the screen\n";
					typedInto.Text = text;
				}
				break;
			case "suspend":
				Host.Suspend();
				break;
			case "show":
				return Show();
			default:
				return "Unknown command: " + line + "\n";
		}
		Host.Frame();
		return null;
	}

	// The component of the active object of that name.
	static T OnScreen<T>(string name) where T : Component
	{
		GameObject go = Host.Objects.FirstOrDefault(o => o.active && o.name == name && o.GetComponent<T>());
		return go ? go.GetComponent<T>() : null;
	}

	// The finger goes down, moves by the pixels over a quarter of a second, and lifts.
	static void Drag(float pixels)
	{
		Host.Mouse(true, 0);
		Host.Frame();
		for (int i = 1; i <= 15; i++)
		{
			Host.Mouse(true, pixels * i / 15);
			Host.Frame();
		}
		Host.Mouse(false, pixels);
	}

	static string Show()
	{
		StringBuilder screen = new StringBuilder("Scene: " + Host.SceneName(Application.loadedLevel) + "\n");
		foreach (GameObject go in Host.Objects.Where(o => o.active))
		{
			SpriteText text = go.GetComponent<SpriteText>();
			if (text && text.Text != "" && (go.renderer == null || go.renderer.enabled))
				screen.Append("  " + go.name + ": " + text.Text + "\n");
			if (go.GetComponent<PopupMethods>())
				screen.Append("  Popup: " + go.name + "\n");
		}
		screen.Append("  Buttons: " + string.Join(", ", Host.Objects.Where(o => o.active && o.GetComponent<UIButton>())
			.Select(o => o.name + (o.GetComponent<UIButton>().controlState == UIButton.CONTROL_STATE.DISABLED ? " (disabled)" : ""))) + "\n");
		if (Host.GuiTexts.Count > 0)
			screen.Append("  GUI: " + string.Join(" ", Host.GuiTexts).Replace("\n", " ") + "\n");
		GameMaster gm = GameMaster.Instance;
		if (gm)
		{
			screen.AppendFormat(CultureInfo.InvariantCulture, "  Distance {0} m, best {1} m, best height {2} m, coins {3}, rockets {4}, clouds {5}\n",
				gm.CurrentDistance, gm.BestDistance, gm.BestHeight, gm.BasicCoins, gm.RocketBooster, gm.JumpBooster);
			screen.AppendFormat("  Upgrade points {0}: hat {1}, shoes {2}, magnet {3}, cape {4}\n", gm.TotalUpgradePoint, gm.HatPoint, gm.ShoesPoint, gm.MagnetPoint, gm.CapePoint);
			screen.Append("  " + (DayNightManager.Instance.isDay ? "Day" : "Night") + ", playing the " + CharacterManager.Instance.sheeps[CharacterManager.Instance.currentCharacterIndex].name + "\n");
		}
		return screen.ToString();
	}
}
