/// <summary>
/// Game state shared by the scripts across scenes. resetValues puts back one round's state; the
/// sound setting (read in the main menu) and the game mode (chosen before a round) stay as set.
/// </summary>
public class StaticVariables
{
	public static bool soundsEnabled = true;
	public static bool game_Pause = false;
	public static bool isBullJumping = false;
	public static bool isJumpButtonPressed = false;
	public static bool isJumpButton = false;
	public static bool isHorseMoving = false;
	public static bool isHorseDead = false;
	// 1 is the score mode, 2 the timed mode.
	public static int gameMode = 1;
	public static float timefloat = 60f;
	public static int timeInt = 60;
	public static int hurdlecrossed = 0;
	public static int mScore = 0;
	public static int mHealth = 100;

	public static void resetValues()
	{
		game_Pause = false;
		isBullJumping = false;
		isJumpButtonPressed = false;
		isJumpButton = false;
		isHorseMoving = false;
		isHorseDead = false;
		// The timed round lasts 60 seconds.
		timefloat = 60f;
		timeInt = 60;
		hurdlecrossed = 0;
		mScore = 0;
		mHealth = 100;
	}
}
