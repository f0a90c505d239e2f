/*
 * Runs the in-game pause menu. It toggles the pause panel and Time.timeScale, pauses when the app
 * loses focus, and offers a pause that freezes time one second late. It also toggles the sound,
 * music and background settings kept in GlobalVariables. The reload and exit actions share the
 * GlobalVariables.is_exit_or_reload flag, so only the first of them to run does anything until the
 * flag is cleared again. Awake publishes the component as the static instance for other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using Assets.All_Scripts;

public class PauseGame : MonoBehaviour
{
    public static PauseGame instance
    {
        get;
        private set;
    }
    public GameObject pause_panel, Shading, score_text, pause_button;

    public bool isPaused = false;
    private bool is_exit_or_reload = false;
    /// <summary>
    /// Pending DOTween call that sets timeScale to 0. It is killed on every resume, so a late
    /// freeze cannot hit a running game.
    /// </summary>
    private Tween invitation_delay;

    [Header("Sound")]
    public Image sound_img;
    public Sprite sound_on, sound_off;

    [Header("Music")]
    public Image music_img;
    public Sprite music_on, music_off;

    public Text background_text;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        SetBackgroundText();
        SwitchSetting();
    }

    /// <summary>
    /// Toggles between paused and running. Pausing sets timeScale to 0, which stops scaled-time
    /// updates. Resuming restores 1 and cancels any pending freeze from Pause_if_invitation.
    /// </summary>
    public void Pause()
    {
        if (!isPaused)
        {
            

            isPaused = true;
            pause_panel.SetActive(true);
            Shading.SetActive(true);
            score_text.SetActive(false);
            pause_button.SetActive(false);
            Time.timeScale = 0;
        }
        else
        {
            isPaused = false;
            pause_panel.SetActive(false);
            Shading.SetActive(false);
            score_text.SetActive(true);
            pause_button.SetActive(true);
            invitation_delay?.Kill();
            Time.timeScale = 1;
        }
    }



    public void Pause_if_invitation(bool pause)
    {
        if (pause)
        {
            isPaused = true;
            pause_panel.SetActive(true);
            Shading.SetActive(true);
            score_text.SetActive(false);
            pause_button.SetActive(false);
            // Time keeps running while the pause panel is already up. The delayed call below
            // freezes the game one second later, unless a resume kills it first.
            Time.timeScale = 1;

            invitation_delay = DOVirtual.DelayedCall(1f, () =>
            {
                Time.timeScale = 0;
            });
        }
        else
        {
            isPaused = false;
            pause_panel.SetActive(false);
            Shading.SetActive(false);
            score_text.SetActive(true);
            pause_button.SetActive(true);
            invitation_delay?.Kill();
            Time.timeScale = 1;
            Debug.Log("<<<<<<< ------ Сработал 4444 --- >>>>>>> ");

            
        }
        
    }

    


    public void ReloadTwoPlayer()
    {
        // Returns if a reload or exit already ran. SingleGameController_1.Start clears the flag.
        if (GlobalVariables.is_exit_or_reload) return;

        Debug.Log("ReloadTwoPlayer");
        GlobalVariables.is_exit_or_reload = true;
        Status_Scene.Inst.count_load_level1_scene++;
        // Time.timeScale is global and survives scene changes, so it is set back to 1 after a
        // pause may have frozen it.
        Time.timeScale = 1;


    }

    public void ExitTwoPlayer()
    {
        if (GlobalVariables.is_exit_or_reload) return;

        Debug.Log("ExitTwoPlayer");
        GlobalVariables.is_exit_or_reload = true;
        Time.timeScale = 1;
    }

    public void Reload()
    {
        if (GlobalVariables.is_exit_or_reload) return;

        Debug.Log("Reload");
        GlobalVariables.is_exit_or_reload = true;

        // Saves the weapons, as ExitScript also does when leaving level1.
        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        Status_Scene.Inst.count_load_level1_scene++;
        



    }

    public void Exit()
    {
        if (GlobalVariables.is_exit_or_reload) return;

        Debug.Log("Exit");
        GlobalVariables.is_exit_or_reload = true;

        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        
    }

    public void Exit2()
    {
        if (GlobalVariables.is_exit_or_reload) return;

        Debug.Log("Exit2");
        GlobalVariables.is_exit_or_reload = true;

        // The weapons are saved before the load of level0 is requested.
        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        SELNONO_ScenesLoader.Instance.Load_Scene("level0", true);
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pause toggles, so Escape always flips the pause state.
            Pause();
        }
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus == false)
        {
            // Checked first because Pause toggles; calling it while already paused would resume
            // the game when focus is lost.
            if (!isPaused) Pause();
        }
    }
    /// <summary>
    /// Syncs the sound and music icons with GlobalVariables and starts or stops the background
    /// music to match. It is called at Start and after each toggle.
    /// </summary>
    private void SwitchSetting()
    {
        if (GlobalVariables.sound) sound_img.sprite = sound_on;
        else sound_img.sprite = sound_off;

        if (GlobalVariables.music)
        {
            music_img.sprite = music_on;

            // Music starts only when it is not already playing and not marked as paused, so
            // enabling it does not restart a track in progress.
            if (!BackgroundMusic.Instance.GetComponent<AudioSource>().isPlaying && !GlobalVariables.is_music_paused)
            {
                BackgroundMusic.Instance.PlayMusic();
            }

        }
        else
        {
            music_img.sprite = music_off;
            BackgroundMusic.Instance.StopMusic();
        }
    }

    public void Sound()
    {
        GlobalVariables.sound = !GlobalVariables.sound;
        SwitchSetting();
    }

    public void Music()
    {
        GlobalVariables.music = !GlobalVariables.music;
        SwitchSetting();
    }

    public void ChangeBackGround()
    {
        // The label is refreshed after the change, so it reads the background id as it stands
        // then.
        Background.instance.ChangeBackground();
        SetBackgroundText();
    }

    /// <summary>
    /// Shows the background id on two lines, e.g. id 3 gives "bg" over "3", while id 0 shows "off".
    /// </summary>
    private void SetBackgroundText()
    {
        if(GlobalVariables.background_id == 0)
        {
            background_text.text = "bg\noff";
        }
        else
        {
            background_text.text = "bg\n" + GlobalVariables.background_id;
        }
    }

}
