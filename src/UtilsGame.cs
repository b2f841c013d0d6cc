using UnityEngine.UI;

public class UtilsGame
{
    /// <summary>
    /// The number of levels in the level data.
    /// </summary>
    public const int MaxLevel = 5;

    public static void ScoreToString(Text _txtScore)
    {
        _txtScore.text = string.Empty + UserInfo.score;
    }
}
