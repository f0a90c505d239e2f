using Assets.All_Scripts;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void EscapeAndThePauseButtonTogglePause()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        PressEscape();
        Assert.True(pause.isPaused && pause.pause_panel.activeSelf);
        Assert.False(pause.pause_button.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        pause.Pause();
        Assert.False(pause.isPaused || pause.pause_panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FocusLossPausesButNeverResumes()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        Engine.Focus(false);
        Assert.True(pause.isPaused);
        Engine.Focus(false);
        Assert.True(pause.isPaused);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void InvitationStopsTimeOneRealSecondLaterAndResumes()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        pause.Pause_if_invitation(true);
        Assert.True(pause.pause_panel.activeSelf);
        Scenes.Wait(0.875f);
        Assert.Equal(1f, Time.timeScale);
        Scenes.Wait(0.125f);
        Assert.Equal(0f, Time.timeScale);
        pause.Pause_if_invitation(false);
        Assert.False(pause.isPaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReloadAndExitRunOncePerSceneUntilARunStarts()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        Find<GameInventoryPanel>().player_weapons.weapons_id[0] = 4;
        pause.Reload();
        pause.Reload();
        pause.ReloadTwoPlayer();
        pause.Exit2();
        Assert.Equal(1, Status_Scene.Inst.count_load_level1_scene);
        Assert.Equal(4, PlayerPrefs.GetInt("weapon_slot_0"));
        Assert.Equal("level1", ActiveScene);

        Load("level1");
        Find<PauseGame>().Reload();
        Assert.Equal(2, Status_Scene.Inst.count_load_level1_scene);
    }

    [Fact]
    public void Exit2SavesTheWeaponsAndLoadsLevel0()
    {
        Load("level1");
        Find<GameInventoryPanel>().player_weapons.weapons_id[2] = 9;
        Find<PauseGame>().Exit2();
        Assert.Equal("level0", ActiveScene);
        Assert.Equal(9, PlayerPrefs.GetInt("weapon_slot_2"));
    }

    [Fact]
    public void TwoPlayerReloadCountsTheLoadAndRestartsTime()
    {
        Load("TwoPlayers");
        GlobalVariables.is_exit_or_reload = false;
        Time.timeScale = 0f;
        Find<PauseGame>().ReloadTwoPlayer();
        Assert.Equal(1, Status_Scene.Inst.count_load_level1_scene);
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
    }

    [Fact]
    public void BackgroundCyclesFromOffThroughEachAndBack()
    {
        Load("level1");
        var pause = Find<PauseGame>();
        var backgrounds = Find<Background>().backgrounds;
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
