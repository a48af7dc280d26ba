/*
 * Holds the achievement and leaderboard ids as string constants. They are const fields, so code
 * reads them through the type name and needs no instance of this MonoBehaviour.
 */
using UnityEngine;

/// <summary>
/// Game Center achievement and leaderboard ids.
/// </summary>
public class IOSResources : MonoBehaviour {

	// Leaderboard Constants

	public const string achievement_you_found_the_pickle = "YOUR_ACHIEVEMENT_ID_PICKLE";
	public const string achievement_power_addict = "YOUR_ACHIEVEMENT_ID_POWER_ADDICT";
	public const string achievement_baby_slap = "YOUR_ACHIEVEMENT_ID_BABY_SLAP";
	public const string achievement_slapper_apprentice = "YOUR_ACHIEVEMENT_ID_SLAPPER_APPRENTICE";

	/// <summary>
	/// This is the only leaderboard id; every other constant here names an achievement.
	/// </summary>
	public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID_HIGH_SCORE";

	public const string achievement_slapping_king = "YOUR_ACHIEVEMENT_ID_SLAPPING_KING";
}
