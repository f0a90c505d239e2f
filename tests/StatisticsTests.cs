using UnityEngine;
using Xunit;

public class StatisticsTests : GameTest
{
    public StatisticsTests()
    {
        Player_statistics.ResetStatistics();
    }

    [Fact]
    public void HeadshotStreakGrowsOnlyWithTheCounterAndEndsOnBodyHitOrMiss()
    {
        Player_statistics.ArrowHit(true, true, true);
        Player_statistics.ArrowHit(true, true, true);
        Player_statistics.ArrowHit(true, true, false);
        Assert.Equal(2, Player_statistics.headshots_in_row);
        Assert.Equal(2, Player_statistics.headshots_count);
        Assert.Equal(2, Player_statistics.total_headshots_combo);

        Player_statistics.ArrowHit(true, false, true);
        Assert.Equal(0, Player_statistics.headshots_in_row);
        Player_statistics.ArrowHit(true, true, true);
        Player_statistics.ArrowHit(false, false, false);
        Assert.Equal(0, Player_statistics.headshots_in_row);
        Assert.Equal(2, Player_statistics.total_headshots_combo);
        Assert.Equal(5, Player_statistics.number_of_hits);
    }

    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(2, 3, 66)]
    [InlineData(4, 3, 100)]
    public void AccuracyIsWholePercentZeroWithoutArrowsAndCapped(int hits, int arrows, int accuracy)
    {
        Player_statistics.number_of_hits = hits;
        Player_statistics.arrows_count = arrows;
        Assert.Equal(accuracy, Player_statistics.GetAccuracy());
    }

    [Fact]
    public void TotalsAddTheRunAndLastToTheNextStart()
    {
        Player_statistics.arrows_count = 4;
        Player_statistics.number_of_hits = 1;
        Player_statistics.kills_count = 2;
        Player_statistics.SetTotalValues(15, 50);
        Player_statistics.SetTotalValues(0, 50);
        Player_statistics.Initialize();
        Assert.Equal(8, Player_statistics.total_arrows_count);
        Assert.Equal(25, Player_statistics.total_accuracy);
        Assert.Equal(4, Player_statistics.total_kills);
        Assert.Equal(2, Player_statistics.total_deaths);
        Assert.Equal(15, Player_statistics.total_money_earned);
    }

    [Theory]
    [InlineData(false, false, 0)]
    [InlineData(true, false, 40)]
    [InlineData(true, true, 33)]
    public void BestScoreFallsBackToTheOldKeyThenZero(bool old_key, bool new_keys, int best)
    {
        if (old_key) PlayerPrefs.SetInt("best_score", 40);
        if (new_keys)
        {
            PlayerPrefs.SetInt("b_qar", -20);
            PlayerPrefs.SetInt("b_qar_k", 53);
        }
        Player_statistics.Initialize();
        Assert.Equal(best, Player_statistics.best_score);
    }
}
