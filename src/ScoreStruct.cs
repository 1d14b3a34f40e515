/*
 * The parts of a finished level's score, as ScoreController works them out: the bonus for beating
 * the gold time, and the points of the time and the pickups medals.
 */
[System.Serializable]
public struct ScoreStruct {
	public int TimeBonusScore;
	public int TimeScore;
	public int PickupsScore;
}
