/*
 * Checks the first level's scripts through the shared test base. Each test loads level1 with one
 * zero-second frame, calls script methods directly, and advances time with Scenes.Wait frames of
 * 1/8 s, so each timing check falls on a frame boundary. The assertions read texts, active flags,
 * scales and positions of the objects Scenes.Fill made, along with PlayerPrefs, the shared
 * statistics and the stubs' records.
 */
using Assets.All_Scripts;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void FloatingTextShowsItsTextAndEndsAfterItsLifeTime()
    {
        Load("level1");
        var floating_text = Find<FloatingText>();
        floating_text.SetText("+5");
        Assert.Equal("+5", floating_text.damageText.text);
        // Wait(2.875f) runs 23 frames, which leaves the text alive just before the 3 s life_time
        // that Scenes.Level1 gives it; the 24th frame, 1/8 s later, is the first whose time
        // reaches the removal.
        Scenes.Wait(2.875f);
        Assert.True(Exists(floating_text.gameObject));
        Scenes.Wait(0.125f);
        Assert.False(Exists(floating_text.gameObject));
    }

    [Fact]
    public void RunStartClearsTheGuardAndTheRunsCounters()
    {
        // Stale values are set before loading, so the asserts show that starting level1 clears
        // them.
        GlobalVariables.is_exit_or_reload = true;
        Player_statistics.headshots_count = Player_statistics.headshots_in_row = Player_statistics.apples_count = 3;
        Player_statistics.number_of_hits = Player_statistics.arrows_count = Player_statistics.kills_count = 3;
        Load("level1");
        Assert.False(GlobalVariables.is_exit_or_reload);
        Assert.Equal(0, Player_statistics.headshots_count + Player_statistics.headshots_in_row + Player_statistics.apples_count
            + Player_statistics.number_of_hits + Player_statistics.arrows_count + Player_statistics.kills_count);
        Assert.Same(Find<SingleGameController_1>().Canvas, FloatingTextController.canvas);
    }

    [Fact]
    public void ScoreHasAHiddenOffsetAndCountsPoints()
    {
        Load("level1");
        var score = Find<ScoreController>();
        Assert.InRange(score.score_offset, 11, 100);
        Assert.Equal("best: 0", score.best_score_text.text);
        Assert.True(PlayerPrefs.HasKey("b_qar") && PlayerPrefs.HasKey("b_qar_k"));
        score.AddPoint();
        Assert.Equal("1", score.score_text_in_game.text);
        score.AddPoint(3);
        Assert.Equal("4", score.score_text_in_game.text);
    }

    [Fact]
    public void OldBestScoreKeyMovesOnceToTheNewPair()
    {
        // A value stored under the old key alone is read as the best, with a zero offset part, and
        // the old key is removed.
        PlayerPrefs.SetInt("best_score", 40);
        Load("level1");
        Assert.False(PlayerPrefs.HasKey("best_score"));
        Assert.Equal(40, PlayerPrefs.GetInt("b_qar"));
        Assert.Equal(0, PlayerPrefs.GetInt("b_qar_k"));
        Assert.True(PlayerPrefs.HasKey("b_qar_k"));
        Assert.Equal("best: 40", Find<ScoreController>().best_score_text.text);
        Assert.Equal(40, Find<Leaderboard>().best_reported);
    }

    /// <summary>
    /// Sets up a run. The points and run coins are set before PlayerDead is called, and
    /// enemy_killed feeds the first-enemy death counter that the tests below assert.
    /// </summary>
    ScoreController Die(int points, int coins, bool enemy_killed = false)
    {
        Load("level1");
        var score = Find<ScoreController>();
        score.AddPoint(points);
        Find<GameInventoryPanel>().money_count = coins;
        Find<SingleGameController_1>().firs_enemy_was_killed = enemy_killed;
        Find<SingleGameController_1>().PlayerDead();
        return score;
    }

    [Fact]
    public void DeathShowsGameOverOneSecondLaterAndSavesTheRun()
    {
        var score = Die(30, 25);
        // These are set after the death but before the panel fills in, which the asserts below
        // show happens one second later; 1 hit from 2 arrows reads as 50%.
        Player_statistics.arrows_count = 2;
        Player_statistics.number_of_hits = 1;
        Player_statistics.headshots_count = 1;
        Player_statistics.apples_count = 3;
        var game = Find<SingleGameController_1>();
        // Seven frames reach 0.875 s with the panel still hidden; the eighth reaches 1 s and shows
        // it.
        Scenes.Wait(0.875f);
        Assert.False(score.GameOverCanvas.activeSelf);
        Scenes.Wait(0.125f);
        Assert.True(score.GameOverCanvas.activeSelf && game.isPlayerDead && game.isGameOver);
        Assert.Equal("Score: 30", score.score_text_in_game_over_panel.text);
        Assert.Contains("Send_Score 30", My_GoogleAnalytics.Instance.events);
        // The texts are joined in order: headshots, apples, arrows, accuracy, then the two money
        // texts, both 25 here.
        Assert.Equal("x 1x 3x 2 50% 25 25", score.headshots_count_text.text + score.shot_down_apples_count_text.text
            + score.released_arrows_count_text.text + score.accuracy_text.text + " " + score.money_count_text.text + " "
            + score.double_money_count_text.text);
        Assert.False(game.Canvas.activeSelf || game.Skills_Canvas.activeSelf || game.PausePanel.activeSelf || game.ScoreText.activeSelf);
        Assert.False(Find<GameInventoryPanel>().gameObject.activeSelf);
        // The run's 25 coins are added to the player's saved coins, and because the first enemy
        // was not killed, that death counter becomes 1.
        Assert.Equal(25, PlayerPrefs.GetInt("money_count"));
        Assert.Equal(1, PlayerPrefs.GetInt("total_deaths"));
        Assert.Equal(1, GlobalVariables.deaths_from_first_enemy_count);

        // A new best is saved as its two parts and reported, then the share button comes in.
        Assert.Equal(score.score_offset, PlayerPrefs.GetInt("b_qar_k"));
        // For a best of 30, the b_qar part is 30 minus score_offset.
        Assert.Equal(30, PlayerPrefs.GetInt("b_qar") + PlayerPrefs.GetInt("b_qar_k"));
        Assert.Equal("Best: 30", score.best_score_text.text);
        Assert.Equal(30, Find<Leaderboard>().best_reported);
        Assert.False(score.share_button.activeSelf);
        // Twelve more frames, 1.5 s in all, let the share button and the high-score sign reach
        // their final position and scale.
        Scenes.Wait(1.5f);
        Assert.Equal(-120f, score.share_right.anchoredPosition.x);
        Assert.Equal(1f, score.new_high_score.localScale.x);

        // Continue costs 1.5 x the run's coins, rounded down, beside the player's coins.
        Assert.Equal("37", score.continue_money_count_text.text);
        Assert.Equal(100f, score.continue_button.anchoredPosition.x);
        Assert.True(score.total_money_count.gameObject.activeSelf);
        Assert.Equal(1f, score.total_money_count.localScale.x);
        Assert.Equal("25", score.total_money_count_text.text);
    }

    [Fact]
    public void NoNewBestAndNoContinueAtTenOrBelow()
    {
        // The stored best is 2 + 8 = 10, so a score of 10 is not new: the text keeps its lowercase
        // form and b_qar stays 2.
        PlayerPrefs.SetInt("b_qar", 2);
        PlayerPrefs.SetInt("b_qar_k", 8);
        var score = Die(10, 25, true);
        Scenes.Wait(2.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("b_qar"));
        Assert.Equal("best: 10", score.best_score_text.text);
        Assert.True(score.share_button.activeSelf);
        Assert.Null(score.continue_money_count_text.text);
        Assert.Equal(0, GlobalVariables.deaths_from_first_enemy_count);
    }

    [Fact]
    public void HidingGameOverResetsTheButtonsAndContinueComesOncePerRun()
    {
        var score = Die(30, 20);
        Scenes.Wait(2.5f);
        score.HideGameOverCanvas();
        Assert.Equal(0f, score.rewarted_button.localScale.x + score.Rewarted_button_20_coins.localScale.x);
        Assert.False(score.GameOverCanvas.activeSelf);
        Assert.Equal(200f, score.share_right.anchoredPosition.x);
        Assert.Equal(0f, score.new_high_score.localScale.x);
        Assert.Equal(-200f, score.continue_button.anchoredPosition.x);

        // A second death in the same run shows game over again but leaves the continue button off
        // screen at -200.
        Find<SingleGameController_1>().PlayerDead();
        Scenes.Wait(2.5f);
        Assert.True(score.GameOverCanvas.activeSelf);
        Assert.Equal(-200f, score.continue_button.anchoredPosition.x);
    }

    [Fact]
    public void RewardVideoDoublesTheCoins()
    {
        var score = Die(30, 20);
        Scenes.Wait(2f);
        Assert.Equal(1f, score.rewarted_button.localScale.x);
        Assert.Contains("We_Showed_Button_Reward True", My_GoogleAnalytics.Instance.events);

        // The ad stub calls GiveRewardToPlayer at once, so the reward is granted inside this call.
        score.ShowRewardVideo();
        Assert.True(score.Panel_double_coins.activeSelf);
        Scenes.Wait(0.125f);
        Assert.Equal(0f, score.rewarted_button.localScale.x + score.continue_button.localScale.x);
        // The 20 run coins were saved at death and the reward adds 20 more, giving 40 in the
        // player's coins, their saved copy and the lifetime total.
        Assert.Equal(40, PlayerInventory.money_count);
        Assert.Equal(40, PlayerPrefs.GetInt("money_count"));
        Assert.Equal(40, PlayerPrefs.GetInt("total_money_earned"));
        // At 0.125 + 4.875 = 5 s after the video, the double-coins panel is gone.
        Scenes.Wait(4.875f);
        Assert.False(score.Panel_double_coins.activeSelf);
        Scenes.Wait(2f);
        Assert.Equal("40", score.money_count_text.text);
        Assert.Equal("-77 1.2 0 1", score.money.anchoredPosition.y + " " + score.money.localScale.x + " "
            + score.Double_Money.localScale.x + " " + score.continue_button.localScale.x);
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 19)]
    public void RewardButtonNeedsALoadedVideoAndTwentyCoins(bool loaded, int coins)
    {
        // Either a missing video or 19 coins, one under the 20 needed, keeps the reward button at
        // scale 0.
        Start_Admob.Instance.reward_video_is_loaded = loaded;
        var score = Die(30, coins);
        Scenes.Wait(2f);
        Assert.Equal(0f, score.rewarted_button.localScale.x);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SecondRewardStepRunsOnceWhetherOkOrTheTimedCallComesFirst(bool ok_first)
    {
        var score = Die(30, 20);
        Scenes.Wait(2f);
        score.ShowRewardVideo();
        // The second step runs either at once from OK, or from the timed call during the 5 s wait.
        if (ok_first) score.GiveRewardToPlayer2();
        else Scenes.Wait(5f);
        // Reopening the panel and calling again must not close it within the next 5 s, which shows
        // the step ran only once.
        score.Panel_double_coins.SetActive(true);
        score.GiveRewardToPlayer2();
        Scenes.Wait(5f);
        Assert.True(score.Panel_double_coins.activeSelf);
    }
}
