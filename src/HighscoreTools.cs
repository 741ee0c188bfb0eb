/*
 * Static helpers for the high score code: an MD5 digest of UTF-8 text written as hex, and a parser
 * that splits a semicolon-separated response into Score records with the field order position,
 * name, score, date, mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;


public class HighscoreTools {

	public HighscoreTools(){}
	
	
	public static string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, for example 10 gives "a" and then "0a".
			// The 16 MD5 bytes therefore already give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
	
	public static List<Score> getDataScoreTransform(string data,int nbcolumn){
		string[] strList =  data.Split(new char[]{';'});
		// Integer division drops a trailing partial record. "1;bob;50;d;1;" splits into 6 fields,
		// and 6/5 gives 1 record. An empty string gives one field and no records.
		int nbscore = strList.Length/nbcolumn;
		List<Score> result = new List<Score>();
		
		for(int i=0;i<nbscore;i++){
			Score s;
			// int.Parse throws if the position or score field is not a whole number. Indices up to
			// 4 are read, so nbcolumn must be at least 5.
			s.position = int.Parse(strList[0+i*nbcolumn]);
			s.pseudoname = strList[1+i*nbcolumn];
			s.score = int.Parse(strList[2+i*nbcolumn]);
			s.date = strList[3+i*nbcolumn];
			s.mode = strList[4+i*nbcolumn];
			result.Add(s);
		}
		return result;
	}
	
}
