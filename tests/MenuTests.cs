using Assets.All_Scripts;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Theory]
    [InlineData("Main")]
    [InlineData("TwoPlayers")]
    public void EscapeGoesBackToTheMainMenu(string scene)
    {
        Load(scene);
        PressEscape();
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void EscapeInLevel1GoesToLevel0AndSavesTheWeapons()
    {
        Load("level1");
        Find<GameInventoryPanel>().player_weapons.weapons_id[1] = 7;
        PressEscape();
        Assert.Equal("level0", ActiveScene);
        Assert.True(GlobalVariables.is_exit_or_reload);
        Assert.Equal(7, PlayerPrefs.GetInt("weapon_slot_1"));
    }

    [Fact]
    public void FirstEscapeShowsTheExitPanelAndTheSecondQuits()
    {
        Load("MainMenu");
        var exit = Find<ExitScript2>();
        PressEscape();
        Assert.True(exit.ExitPanel.activeSelf);
        Assert.False(exit.PlayPanel.activeSelf || exit.InfoPanel.activeSelf || exit.SettingsPanel.activeSelf
            || exit.Privacy_preferences.activeSelf || exit.StatisticPanel.activeSelf);
        exit.ResetExitBool();
        PressEscape();
        Assert.False(Application.has_quit);
        PressEscape();
        Assert.True(Application.has_quit);
    }

    [Fact]
    public void BackLeavesTheShop()
    {
        Load("level0");
        var shop = Find<ExitScriptFromShop>();
        shop.Back();
        Assert.True(shop.MainPanel.activeSelf);
        Assert.False(shop.ShopCoins.activeSelf || shop.Weapons_slots_panel.activeSelf || shop.CurrentPanel.activeSelf);
        Assert.True(shop.exit_script.enabled);
    }

    [Fact]
    public void EscapeLeavesTheShopFirstThenTheScene()
    {
        Load("level0");
        PressEscape();
        Assert.Equal("level0", ActiveScene);
        Assert.True(Find<ExitScriptFromShop>().MainPanel.activeSelf);
        PressEscape();
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void StatisticsScreenShowsTheLifetimeTotals()
    {
        PlayerPrefs.SetInt("b_qar", 30);
        PlayerPrefs.SetInt("b_qar_k", 12);
        PlayerPrefs.SetInt("total_headshots_count", 4);
        PlayerPrefs.SetInt("total_number_of_hits", 2);
        PlayerPrefs.SetInt("total_arrows_count", 3);
        PlayerPrefs.SetInt("total_money_earned", 9);
        Load("MainMenu");
        var statistics = Find<MainMenuStatistics>();
        Assert.Equal("Best score: 42", statistics.best_score_2.text);
        Assert.Equal("4", statistics.headshots.text);
        Assert.Equal("3", statistics.arrows.text);
        Assert.Equal("66%", statistics.accuracy.text);
        Assert.Equal("9", statistics.money_earned.text);
    }
}
