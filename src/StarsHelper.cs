/*
 * Maps a score onto the current level's bronze, silver and gold bands and judges story-level
 * completion from it.
 */
using UnityEngine;
public static class StarsHelper
{
    public enum ScoresPoints
    {
        BRONZE = 0,
        SILVER = 1,
        GOLD = 2,
        UNDEFINED =3

    }
    /// <summary>
    /// Completion needs at least bronze plus all items collected and all frozen cells destroyed.
    /// </summary>
    public static bool isLevelCompleted (int points)
    {
        return (StarsHelper.ComputeCurrentScoresLevel(points) != ScoresPoints.UNDEFINED &&  PlayerState.Instance.collectedItemsTotal == PlayerState.Instance.collectedItems
            && PlayerState.Instance.frozenCellsDestroyed == PlayerState.Instance.frozenCellsTotal)
            ;
    }

	/// <summary>
	/// Bands are half-open: with targets 1,000, 2,000 and 3,000, a score of 2,000 is SILVER and 999
	/// is UNDEFINED.
	/// </summary>
	public static ScoresPoints ComputeCurrentScoresLevel(int points)
	{
        int scoresBronze = LevelConstructor.instance.curLevel.targets.score.bronze;
        int scoresSilver = LevelConstructor.instance.curLevel.targets.score.silver;
        int scoresGold = LevelConstructor.instance.curLevel.targets.score.gold;
        if ((scoresBronze <= points) && (points < scoresSilver))
        {
            return ScoresPoints.BRONZE;
                        
        }
        else if (scoresSilver <= points && points < scoresGold)
        {
            return ScoresPoints.SILVER;
        }
        else if (scoresGold <= points)
        {
            return ScoresPoints.GOLD;
        }
        else
        {
            return ScoresPoints.UNDEFINED;
        }
	}

}
