/*
 * Holds shared string names for the game: animation names, a jump trigger, object tags, and keys
 * for the coin, diamond, heart, high score and game-over totals, plus two analytics event names.
 * The fields are static but not readonly, so any code can reassign them while the game runs, and
 * every reader then sees the new value.
 */
using UnityEngine;

public class Constants
{
	public static string BUMP_LEFT = "Bump_left";
	public static string BUMP_RIGHT = "Bump_right";
	public static string FLY_IDLE = "Fly_Idle";
	public static string FROM_FLY = "From_fly";
	public static string FROM_RIDE_SARDAR = "From_ride_sardar";
	public static string HIT_DIE = "Hit_die";
	public static string JUMP_FLIP = "Jump_flip";
	public static string JUMP_HURDLE = "Jump_hurdle";
	public static string LEFT_MOVE = "Left_move";
	public static string RIGHT_MOVE = "Right_move";
	public static string LEFT_RIGHT = "";
	public static string RUN = "Run";
	public static string RUN_ACTION = "";
	/// <summary>
	/// Values often differ in spelling and case from their field names, e.g. SARDAAR_ON_BUFFALO
	/// holds Sardar_onbuff, so trace a use by its value.
	/// </summary>
	public static string SARDAAR_ON_BUFFALO = "Sardar_onbuff";
	public static string TO_FLY = "To_fly";
	public static string TO_RIDE_SARDAAR = "To_ride_sardar";
	public static string VEHICLE_HIT = "Vehicle_hit";
	public static string BUFF_HIT = "Buff_hit";
	public static string SLIDE="Slide";
	public static string FALL_FLY_DIE ="FlyFall";
	public static string BUFFALO_HORN_HIT = "Horn_hit";
	public static string TO_RIDE_BUFFALO = "To_ride_buff";
	public static string FROM_RIDE_BUFFALO = "From_ride_buff";
	public static string BUFF_WITH_SARDAAR = "Buff_with_s";
	public static string BUFF_RUN ="Buff_run";

	public static string START_SEQUENCE_JUMP_TRIGGER = "StartJumpTrigger";

	public static string BRICKS_TAG = "bricks";
	public static string SLAB_CHANGE_TAG = "envchange";
	public static string UNDERPASS_TAG= "Underpass";
	public static string UNDERPASS_EXIT_TAG = "UnderpassExit";
	/// <summary>
	/// Differs from UNDERPASS_TAG only in case, and Unity tags are case-sensitive, so these name
	/// two separate tags.
	/// </summary>
	public static string RESTRICTED_TAG ="underpass";
	public static string SAMOSA_POWER_TAG = "samosapower";
	public static string BURGER_POWER_TAG = "burgerpower";
	public static string FLY_POWER_TAG = "flypower";
	public static string HEART_POWER_TAG = "heartpower";
	public static string SHIELD_POWER_TAG = "shieldpower";
	public static string BOX_POWER_TAG = "mysteryboxpower";

	public static string TOTAL_COINS = "totalCoin";
	public static string TOTAL_DIAMONDS = "totalDiamond";
	public static string TOTAL_HEARTS= "totalHeart";

	public static string HIGH_SCORE= "HighScore";
	public static string GAMEOVER_COUNT = "GameOverCount";
	public static string START_EVENT = "googleAnalyticsSartEvent";
	public static string END_EVENT = "googleAnalyticsEndEvent";

}
