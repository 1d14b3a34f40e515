/*
 * Plain record for one leaderboard row; position and percentile are stored as strings, the score
 * as a double.
 */
using UnityEngine;

public class LeaderboardEntry {

	public string username;
	public string crystalplayerid;
	public string position;
	public double score;
	public string percentile;
}
