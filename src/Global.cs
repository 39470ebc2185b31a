/*
 * Holds process-wide static state shared by the scene scripts. This covers lane and spawn x
 * positions, run flags, the score, per-slot spider and snake availability, speeds, and the
 * PlayerPrefs key names for settings and the high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global
{
    public static DirectionType PlayerStatus;

    #region 虫子生成、移动参数

    /// <summary>
    /// There are six lane x positions, indexed 0 to 5. Player.CurrentIndex picks one, so index 2 is
    /// x = -60.
    /// </summary>
    public static float[] XPosArr = { -420, -300, -60, 60, 300, 420 };

    #endregion

    #region 游戏参数
    public static bool IsGamePlay = true;

    public static bool IsPlayerDead = false;

    #endregion

    #region 分数参数
    public static int score = 0;
    #endregion

    #region 蜘蛛
    public static float MoveSpeed = 2200;
    public static bool IsSpiderDead = true;
    public static float[] XSpiderPosArr = { -440, -260, -100, 100, 260, 440 };
    /// <summary>
    /// Holds one flag per entry of XSpiderPosArr, six each. HomeStart sets them all back to true on
    /// each new run.
    /// </summary>
    public static bool[] SpiderState = { true, true, true, true, true, true };
    #endregion

    #region 金蛇
    /// <summary>
    /// Nine rows of three values, matched one to one with the nine SnakeState flags.
    /// </summary>
    public static float[,] TreeSnakePos = {{-405, 450, 0},{ -310, -145, 0 }, { -405, -750, 0 },
        { -46, 700, 0 },{ 46, 150, 0 }, { -46, -500, 0 }, { 310, 495, 0 }, { 310, -200, 0 }, { 410, -700, 0 } };
    public static bool[] SnakeState = { true, true, true, true, true, true, true, true, true };
    #endregion

    #region 甲虫、蝗虫
    public static float BeetleCommonUpSpeed = 400f;
    public static float BeetleHornUpSpeed = 800f;
    public static float GrasshopperUpSpeed = 1000f;
    #endregion

    #region 音乐和音效 参数

    /// <summary>
    /// These strings are PlayerPrefs key names, not the settings themselves. As HomeStart reads it,
    /// EffectOn stores 0 for on and 1 for off.
    /// </summary>
    public static string SoundOn = "SoundOn";
    public static string EffectOn = "EffectOn";
    public static string HighScore = "HighScore";
    public static bool IsEffectOpen = true;

    public static string OpenUserGuide = "OpenUserGuide";
    public static bool IsNeedOpenUserGuide = true;
    #endregion

    #region other
    /// <summary>
    /// Set when revive is pressed and cleared by a fresh start from home, which limits revive to
    /// once per run.
    /// </summary>
    public static bool IsContinueUsed = false;

    #endregion
    public enum DirectionType
    {
        NotMove,
        ToUp,
        ToDown,
        ToLeft,
        ToRight
    }

}
