/*
 * Checks the GameStateManager save wrapper over PlayerPrefs, which SceneTest clears before each
 * test. Values written through its setters read back, and the completed level only rises. Sound is
 * on only for state 1, and the reward is looked up by the current level.
 */
using System;
using System.IO;
using Xunit;

public class ProgressTests : SceneTest
{
    private readonly GameStateManager progress = GameStateManager._instance();

    [Fact]
    public void KeepsProgressAndSettings()
    {
        progress.LevelCompleted(3);
        progress.currentLevel(4);
        progress.setSoundState(1);
        progress.setRate();
        progress.setMaterialIndex(2);

        Assert.Equal(3, progress.getCompleteLevel());
        Assert.Equal(4, progress.getCurrentLevel());
        Assert.True(progress.getSoundState());
        Assert.True(progress.getRate());
        Assert.Equal(2, progress.getMaterialIndex());
        // 100 is the reward for current level 4; level 6 gives 500 below.
        Assert.Equal(100, progress.getReward());
    }

    [Fact]
    public void KeepsTheHighestCompletedLevelAndLogsALowerOne()
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured here and restored in finally, so later tests still write to
        // the real console.
        Console.SetOut(log);
        try
        {
            progress.LevelCompleted(5);
            progress.LevelCompleted(2);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(5, progress.getCompleteLevel());
        Assert.Contains("level already Saved", log.ToString());
    }

    [Fact]
    public void SoundIsOnOnlyForOneAndNothingSavedIsNotRated()
    {
        progress.setSoundState(2);
        Assert.False(progress.getSoundState());
        Assert.False(progress.getRate());
    }

    [Fact]
    public void RewardIsThatOfTheCurrentLevelAndUnsetIsOutOfRange()
    {
        // With no current level saved, the reward lookup index falls outside the table.
        Assert.Throws<IndexOutOfRangeException>(() => progress.getReward());
        progress.currentLevel(6);
        Assert.Equal(500, progress.getReward());
    }
}
