/*
 * Drives scenes through the GameTest helpers and checks where the escape key and the shop's back
 * action lead, what leaving level1 writes to PlayerPrefs, and which main-menu panels are shown.
 * The last test seeds PlayerPrefs before loading MainMenu, so the statistics screen reads those
 * values when the scene starts.
 */
using System.Linq;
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
        // Slot 1 is changed after loading, so the saved 7 can only come from this inventory.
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
        // After ResetExitBool the next escape still does not quit; only the one after it does.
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
        // The first escape only closes the shop panels and stays in level0.
        PressEscape();
        Assert.Equal("level0", ActiveScene);
        var shop = Find<ExitScriptFromShop>();
        Assert.True(shop.MainPanel.activeSelf);
        Assert.False(shop.ShopCoins.activeSelf || shop.Weapons_slots_panel.activeSelf || shop.CurrentPanel.activeSelf);
        PressEscape();
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void StatisticsScreenShowsTheLifetimeTotals()
    {
        string[] keys = { "b_qar", "b_qar_k", "total_headshots_count", "total_headshots_combo", "total_apples_count",
            "total_arrows_count", "total_number_of_hits", "total_kills", "total_deaths", "total_money_earned" };
        // Keys get 1 to 10 in order, so b_qar is 1 and b_qar_k is 2.
        for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], i + 1);
        Load("MainMenu");
        var s = Find<MainMenuStatistics>();
        var labels = new[] { s.best_score, s.best_score_2, s.headshots, s.headshots_combo, s.apples, s.arrows, s.accuracy, s.kills, s.deaths, s.money_earned };
        // The best score 3 is 1 + 2 from the first two keys, accuracy is 7 hits over 6 arrows
        // shown capped at 100%, and every other label is its key's value.
        Assert.Equal("Best score: 3|Best score: 3|3|4|5|6|100%|8|9|10", string.Join("|", labels.Select(l => l.text)));
    }
}
