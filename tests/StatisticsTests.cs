/*
 * Calls Player_statistics' static members and reads them back, covering the headshot streak,
 * whole-percent accuracy, totals that SetTotalValues stores in PlayerPrefs and Initialize reads
 * back, and where Initialize takes the best score from. The constructor resets the statistics, and
 * xUnit builds a new instance per test, so every test starts from reset values.
 */
using UnityEngine;
using Xunit;
using static Player_statistics;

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
        // With the third argument false the hit counts, but the streak and headshot count stay at
        // 2, neither growing nor resetting.
        Player_statistics.ArrowHit(true, true, false);
        Assert.Equal(2, Player_statistics.headshots_in_row);
        Assert.Equal(2, Player_statistics.headshots_count);
        Assert.Equal(2, Player_statistics.total_headshots_combo);

        // A body hit, second argument false, resets the streak, as does a miss; the best streak of
        // 2 stays in total_headshots_combo, and five of the six calls count as hits.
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
        // 2 hits over 3 arrows gives 66 because the percentage is truncated, and 4 over 3 is
        // capped at 100.
        Player_statistics.number_of_hits = hits;
        Player_statistics.arrows_count = arrows;
        Player_statistics.total_number_of_hits = hits;
        Player_statistics.total_arrows_count = arrows;
        // The preset 50 is not returned, so total accuracy is recomputed from the totals.
        Player_statistics.total_accuracy = 50;
        Assert.Equal(accuracy, Player_statistics.GetAccuracy());
        Assert.Equal(accuracy, Player_statistics.GetTotalAccuracy());
    }

    [Fact]
    public void TotalsAddTheRunAndLastToTheNextStart()
    {
        Player_statistics.headshots_count = 1;
        Player_statistics.apples_count = 3;
        Player_statistics.arrows_count = 4;
        Player_statistics.number_of_hits = 1;
        Player_statistics.kills_count = 2;
        Player_statistics.total_headshots_combo = 5;
        Player_statistics.SetTotalValues(15, 50);
        // Each call adds the run and one death: headshots 1+1, apples 3+3, arrows 4+4, kills 2+2,
        // deaths 2, money 15+0; 2 hits over 8 arrows give 25, and the best score is 50.
        Player_statistics.SetTotalValues(0, 50);
        Assert.Equal(50, Player_statistics.best_score);
        Assert.Equal(25, PlayerPrefs.GetInt("total_accuracy"));
        Player_statistics.Initialize();
        Assert.Equal("2 5 6 8 25 4 2 15", string.Join(" ", total_headshots_count, total_headshots_combo, total_apples_count,
            total_arrows_count, total_accuracy, total_kills, total_deaths, total_money_earned));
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
            // These two keys sum to 33 and take precedence over the old key's 40.
            PlayerPrefs.SetInt("b_qar", -20);
            PlayerPrefs.SetInt("b_qar_k", 53);
        }
        Player_statistics.Initialize();
        Assert.Equal(best, Player_statistics.best_score);
    }
}
