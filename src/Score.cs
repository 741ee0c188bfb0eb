/*
 * One record of the highscore service, as HighscoreTools.getDataScoreTransform reads it.
 */
public struct Score
{
	public int position;
	public string pseudoname;
	public int score;
	public string date;
	public string mode;
}
