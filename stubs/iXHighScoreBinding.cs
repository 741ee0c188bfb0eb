/*
 * Stand-in for the online highscore service and its binding, not the service: the players and
 * their scores are kept in memory on this machine for as long as the program runs, across scene
 * loads, each score with its mode and its date. A player's record is their best score; a rank
 * query answers the player's record with its place among the players, a top query the first
 * iMaxTOP players by their records, best first. "global" counts every score and "actual" only
 * today's. Each answer goes into sResultPostReturn as records of position;name;score;date;mode
 * joined by ';'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iXHighScoreBinding : MonoBehaviour
{
	class Record
	{
		public string name;
		public int score;
		public DateTime date;
		public string mode;
	}

	public int iMaxTOP = 10;
	public string sResultPostReturn = "";

	static readonly List<string> players = new List<string>();
	static readonly List<Record> records = new List<Record>();

	// A new run of the program starts with a service that holds nothing.
	public static void Clear()
	{
		players.Clear();
		records.Clear();
	}

	public IEnumerator postPlayerName(string name, string deviceId, string language, int platform)
	{
		if (!players.Contains(name))
			players.Add(name);
		sResultPostReturn = "";
		yield break;
	}

	// A score that is not a number, or from a player not registered, is refused.
	public IEnumerator postPlayerScore(string name, string score, string mode)
	{
		int value;
		if (!int.TryParse(score, out value) || !players.Contains(name))
		{
			sResultPostReturn = "";
			yield break;
		}
		records.Add(new Record { name = name, score = value, date = DateTime.Now, mode = mode });
		sResultPostReturn = Rank(name, mode, false);
	}

	public IEnumerator getGlobalPlayerRank(string name, string mode)
	{
		sResultPostReturn = Rank(name, mode, false);
		yield break;
	}

	public IEnumerator getActualPlayerRank(string name, string mode)
	{
		sResultPostReturn = Rank(name, mode, true);
		yield break;
	}

	public IEnumerator getGlobalTOPX(string mode)
	{
		sResultPostReturn = Answer(Ranked(mode, false).Take(iMaxTOP));
		yield break;
	}

	public IEnumerator getActualTOPX(string mode)
	{
		sResultPostReturn = Answer(Ranked(mode, true).Take(iMaxTOP));
		yield break;
	}

	// The player's record with its place, or nothing for a player with no score.
	string Rank(string name, string mode, bool today)
	{
		return Answer(Ranked(mode, today).Where(r => r.Item2.name == name));
	}

	IEnumerable<Tuple<int, Record>> Ranked(string mode, bool today)
	{
		return records.Where(r => r.mode == mode && (!today || r.date.Date == DateTime.Today))
			.GroupBy(r => r.name, (name, scores) => scores.MaxBy(r => r.score))
			.OrderByDescending(r => r.score)
			.Select((r, i) => Tuple.Create(i + 1, r));
	}

	static string Answer(IEnumerable<Tuple<int, Record>> ranked)
	{
		return string.Join(";", ranked.Select(r => r.Item1 + ";" + r.Item2.name + ";" + r.Item2.score + ";" + r.Item2.date.ToString("yyyy-MM-dd") + ";" + r.Item2.mode));
	}
}
