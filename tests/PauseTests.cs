/*
 * Loads level1 or TwoPlayers and triggers PauseGame through escape, focus events or direct calls,
 * then checks the pause screen, Time.timeScale, GlobalVariables flags, PlayerPrefs weapon slots
 * and the scene load counter. Screen packs the visible pause state into one string so each check
 * is one assertion. The reload and exit tests depend on GlobalVariables.is_exit_or_reload letting
 * only the first such call act in a loaded scene.
 */
using Assets.All_Scripts;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    // Paused state, pause panel, shading, score text, pause button and time scale.
    static string Screen(PauseGame pause)
    {
        // A bool concatenates as True or False and the time scale as 0 or 1, so a paused screen
        // reads "True True True False False 0".
        return pause.isPaused + " " + pause.pause_panel.activeSelf + " " + pause.Shading.activeSelf + " "
            + pause.score_text.activeSelf + " " + pause.pause_button.activeSelf + " " + Time.timeScale;
    }

    [Fact]
    public void EscapeAndThePauseButtonTogglePause()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        // ExitScript leaves level1 on the same key, so it is off here.
        Find<ExitScript>().enabled = false;
        PressEscape();
        Assert.Equal("True True True False False 0", Screen(pause));
        PressEscape();
        // The second escape undoes the first, and Pause afterward pauses again, so both inputs
        // toggle the same state.
        Assert.Equal("False False False True True 1", Screen(pause));
        pause.Pause();
        Assert.True(pause.isPaused);
    }

    [Fact]
    public void FocusLossPausesButNeverResumes()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        Engine.Focus(false);
        // A second focus loss leaves the game paused rather than toggling back.
        Engine.Focus(false);
        Assert.Equal("True True True False False 0", Screen(pause));
    }

    [Fact]
    public void InvitationStopsTimeOneRealSecondLaterAndResumes()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        Time.timeScale = 0.5f;
        // Time starts at 0.5 to show that the invitation pauses the screen but sets timeScale to 1
        // instead of stopping it.
        pause.Pause_if_invitation(true);
        Assert.Equal("True True True False False 1", Screen(pause));
        // Time is still 1 after 0.875 s and reaches 0 only once the full second has passed.
        Scenes.Wait(0.875f);
        Assert.Equal(1f, Time.timeScale);
        Scenes.Wait(0.125f);
        Assert.Equal(0f, Time.timeScale);
        pause.Pause_if_invitation(false);
        Assert.Equal("False False False True True 1", Screen(pause));

        // Dismissed, or unpaused, within the second: time must not stop later.
        pause.Pause_if_invitation(true);
        Scenes.Wait(0.5f);
        pause.Pause_if_invitation(false);
        Scenes.Wait(1f);
        Assert.Equal("False False False True True 1", Screen(pause));
        pause.Pause_if_invitation(true);
        Scenes.Wait(0.5f);
        // Pause toggles the invitation's pause off here and, like dismissal, cancels the pending
        // stop.
        pause.Pause();
        Scenes.Wait(1f);
        Assert.Equal("False False False True True 1", Screen(pause));
    }

    [Fact]
    public void ReloadAndExitRunOncePerSceneUntilARunStarts()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        var weapons = Find<GameInventoryPanel>().player_weapons.weapons_id;
        weapons[0] = 4;
        pause.Exit();
        Assert.True(GlobalVariables.is_exit_or_reload);
        Assert.Equal(4, PlayerPrefs.GetInt("weapon_slot_0"));
        // Exit already set the flag, so these three calls leave the load counter at 0 and the
        // scene at level1.
        pause.Reload();
        pause.ReloadTwoPlayer();
        pause.Exit2();
        Assert.Equal(0, Status_Scene.Inst.count_load_level1_scene);
        Assert.Equal("level1", ActiveScene);

        // Loading level1 again lets Reload act, and the inventory is fetched again from the newly
        // loaded scene.
        Load("level1");
        weapons = Find<GameInventoryPanel>().player_weapons.weapons_id;
        weapons[0] = 5;
        Find<PauseGame>().Reload();
        // The second Reload is ignored, so the counter stays 1.
        Find<PauseGame>().Reload();
        Assert.Equal(1, Status_Scene.Inst.count_load_level1_scene);
        Assert.Equal(5, PlayerPrefs.GetInt("weapon_slot_0"));
    }

    [Fact]
    public void Exit2SavesTheWeaponsAndLoadsLevel0()
    {
        Load("level1");
        Find<GameInventoryPanel>().player_weapons.weapons_id[2] = 9;
        Find<PauseGame>().Exit2();
        Assert.True(GlobalVariables.is_exit_or_reload);
        Assert.Equal("level0", ActiveScene);
        Assert.Equal(9, PlayerPrefs.GetInt("weapon_slot_2"));
    }

    [Fact]
    public void TwoPlayerReloadAndExitRestartTime()
    {
        Load("TwoPlayers");
        GlobalVariables.is_exit_or_reload = false;
        Time.timeScale = 0f;
        Find<PauseGame>().ReloadTwoPlayer();
        Assert.Equal(1, Status_Scene.Inst.count_load_level1_scene);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0f;
        // The flag left set by ReloadTwoPlayer blocks this call, so time stays 0 until the flag is
        // cleared.
        Find<PauseGame>().ExitTwoPlayer();
        Assert.Equal(0f, Time.timeScale);
        GlobalVariables.is_exit_or_reload = false;
        Find<PauseGame>().ExitTwoPlayer();
        Assert.True(GlobalVariables.is_exit_or_reload);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundAndMusicTogglesFollowTheSettings()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        var music = Find<BackgroundMusic>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        pause.Sound();
        Assert.False(GlobalVariables.sound);
        Assert.Same(pause.sound_off, pause.sound_img.sprite);
        pause.Music();
        Assert.Same(pause.music_off, pause.music_img.sprite);
        Assert.False(music.isPlaying);
        pause.Music();
        Assert.True(music.isPlaying);
        Assert.Same(pause.music_on, pause.music_img.sprite);
    }

    [Fact]
    public void BackgroundCyclesFromOffThroughEachAndBack()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        var backgrounds = Find<Background>().backgrounds;
        // The label is one-based, so backgrounds[0] shows as 1; four changes from off return to
        // off.
        Assert.Equal("bg\noff", pause.background_text.text);
        pause.ChangeBackGround();
        Assert.Equal("bg\n1", pause.background_text.text);
        Assert.True(backgrounds[0].activeSelf);
        pause.ChangeBackGround();
        Assert.False(backgrounds[0].activeSelf);
        Assert.True(backgrounds[1].activeSelf);
        pause.ChangeBackGround();
        pause.ChangeBackGround();
        Assert.Equal("bg\noff", pause.background_text.text);
        Assert.DoesNotContain(backgrounds, b => b.activeSelf);
    }
}
