/*
 * Replacement for the PreviewLabs PlayerPrefs script, written from its callers: typed values held in
 * memory, read on first use from one file in Application.persistentDataPath and written there by
 * Flush. Each line holds a type letter, the key and the value, escaped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (loadedFrom != Application.persistentDataPath)
				{
					loadedFrom = Application.persistentDataPath;
					values.Clear();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] parts = line.Split(' ');
							string text = Uri.UnescapeDataString(parts[2]);
							values[Uri.UnescapeDataString(parts[1])] =
								parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) :
								parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) :
								parts[0] == "b" ? (object)bool.Parse(text) : text;
						}
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool GetBool(string key) { return Get(key, false); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetBool(string key, bool value) { Values[key] = value; }

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : pair.Value is bool ? "b" : "s";
				string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(text ?? ""));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
