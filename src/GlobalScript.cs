/// <summary>
/// Holds static game state that the scripts read and write to pass signals to one another, with no
/// instance or methods.
/// </summary>
public class GlobalScript {
    /// <summary>
    /// Selects the active opponent: AI_1 handles 0 and 1, and AI_2, AI_3 and AI_4 handle 2, 3 and
    /// 4.
    /// </summary>
    public static int AI_type;

    public static bool isGameOver;

    public static bool Player_isBack;

    public static bool Player_isDown;

    public static int AI_lowNumber;

    public static int AI_supNumber;

    public static int score;

    public static int BestScore_EASY;

    public static int BestScore_HARD;

    public static int BestScore_BT;

    public static bool isRestart;

    public static bool isStart;

    public static int gameType;

    public static bool isToStart;

    public static bool isPlayerChoose;

    /// <summary>
    /// PlayerChange sets it to 1 for every mode.
    /// </summary>
    public static int ScoreRate = 1;
	
	public static bool isJump ;

	public static bool isPlayerTouch ;

	public static bool player_isClick;
	
	public static PlayerType playerType;

    public static int AI_1_killNumber;

    public static int AI_2_killNumber;

    public static int AI_3_killNumber;

    public static int AI_4_killNumber;

    public static int _AI_1_killNumber;

    public static int _AI_2_killNumber;

    public static int _AI_3_killNumber;

    public static int _AI_4_killNumber;

    /// <summary>
    /// AI_1 reacts to levels 1 and 2, and AI_2 to 1, 2, and 3 or more.
    /// </summary>
    public static int numberOfTimes;

    public static int numberOfMonsters;

    public static bool textIsShow;

    public static bool isBoss;

    public static bool isBestScoreTextShow;

    public static bool isHelp;

    public static bool ishelp;

    /// <summary>
    /// Cleared by AIKillAnimatorController.AIKillAnimationEnd.
    /// </summary>
    public static bool isAIKillPaly;

    /// <summary>
    /// Sound requests: AudioManager plays and then clears each one.
    /// </summary>
    public static bool isAudiokill;

    public static bool isAudioClick;

    public static bool isAudioLaugh;

    public static bool isChangeSpeed = true;

}
