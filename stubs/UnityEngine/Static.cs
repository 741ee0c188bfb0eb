/*
 * Stand-in for the Unity engine, not the engine: its static services (time, scenes, input, the
 * immediate GUI and the console) and attributes. The host (Host.cs) feeds them.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;

		public static int frameCount { get; internal set; }

		/// <summary>
		/// Each frame counts as a fixed sixtieth of a second, scaled by timeScale. Unity instead
		/// measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60 * timeScale; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath = Environment.CurrentDirectory;

		// The game runs as on an Android device unless the host says otherwise.
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

		public static int loadedLevel { get; internal set; }

		// As in the engine, a load takes place at the end of the frame.
		public static void LoadLevel(int index)
		{
			Host.LoadLater(index, null);
		}

		public static void LoadLevel(string name)
		{
			Host.LoadLater(Host.IndexOf(name), null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Host.LoadLater(Host.IndexOf(name), operation);
			return operation;
		}

		public static void Quit()
		{
			Host.Quit();
		}

		public static void OpenURL(string url)
		{
			// Only prints the address, where Unity opens it.
			Console.WriteLine("Opened address: " + url);
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static bool held, down;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static bool Button(Rect position, string text)
		{
			Host.guiPass.Add("[" + text + "]");
			if (Host.clickedLabel != text)
				return false;
			Host.clickedLabel = null;
			return true;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			int field = Host.guiFields++;
			string typed;
			if (Host.typed.TryGetValue(field, out typed))
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			Host.guiPass.Add("#" + field + " " + text);
			return text;
		}

		public static void Label(Rect position, string text)
		{
			Host.guiPass.Add(text);
		}

		public static string TextArea(Rect position, string text)
		{
			Host.guiPass.Add(text);
			return text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// Gives the scroll position back unchanged and draws nothing, so a view never scrolls
			// in this stub, unlike Unity.
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
