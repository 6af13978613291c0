using System.Collections.Generic;

/// <summary>
/// Settings shared by the lobby and the match (sound, effects, helpers, debug log), set by the
/// settings screens and read where they apply.
/// </summary>
public static partial class GlobalConfigureManager
{
    public static bool OPEN_BACKGROUND_MUSIC = true;
    public static bool OPEN_ENVIRONMENT_MUSIC = true;
    public static float SET_BACKGROUND_MUSIC_VOLUME = 1.0f;
    public static float SET_ENVIRONMENT_MUSIC_VOLUME = 1.0f;
    public static bool OPEN_VIBRATION = true;
    public static bool OPEN_DEBUG_LOG = false;
    /// <summary>1 loads every in-game effect, 2 only the lighter ones.</summary>
    public static int IN_GAME_EFFECT = 1;
    public static bool SHOW_BURST_SKILL_AREA = true;
    public static bool SET_PLAY_HELPER = true;
    public static bool SET_JOYSTICK = true;
    public static int MAX_VALUE_GAMETRAIN = 1;
    public static int BASIC_TRAINING_SUB_TYPE = 0;
    public static List<bool> BASIC_TRAINING_INIT_SMALL_TYPELIST = new List<bool>();
}
