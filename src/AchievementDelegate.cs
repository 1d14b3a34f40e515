/*
 * The check an Achievement runs: true when the saved game state (and, for level checks, the
 * finished level's state) meets the achievement. Level-less checks are handed null.
 */
public delegate bool AchievementDelegate(GameState gameState, LevelState currentLevelState);
