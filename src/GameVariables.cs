using UnityEngine;

/// <summary>
/// Tuning tables: per-skater stats (8 skaters), the fault penalty, and the medal and position
/// thresholds that LevelManager.Start sets for the chosen program.
/// </summary>
public class GameVariables
{
	// A crash costs this many points.
	public static int faultPoint = 50;

	// Top speed in the rink, near FigureSkatingGameController's default of 4.
	public static float[] playersMaxSpeed = { 4f, 4f, 4.1f, 4.2f, 4.3f, 4.4f, 4.5f, 4.6f };

	// The stats shown on the skater cards.
	public static float[] playersMaxSpeedDummy = { 5, 6, 6, 7, 7, 8, 8, 9 };
	public static float[] playersStrengthDummy = { 6, 5, 7, 6, 8, 7, 9, 8 };
	public static float[] playerSkill = { 5, 6, 7, 6, 8, 8, 9, 9 };
	public static float[] playerForm = { 6, 6, 6, 7, 7, 8, 9, 9 };

	public static int scoreToGetBronze = 0;
	public static int scoreToGetSilver = 4500;
	public static int scoreToGetGold = 6000;

	// Lowest score for each of the six places, for the chosen program and for a short program.
	public static int[] minScoreForPositions = new int[6];
	public static int[] minScoreForPositionsShortProgram = { 6000, 5000, 4500, 3000, 2000, 1000 };

	public static float GetMax(float[] values)
	{
		float max = values[0];
		for (int i = 1; i < values.Length; i++)
			max = Mathf.Max(max, values[i]);
		return max;
	}
}
