/*
 * Controls the start and end of a single-player game. Start clears the exit/reload flag and the
 * run statistics. A player death leads, one second later, to the game over screen, hidden gameplay
 * canvases and a saved inventory.
 */
using UnityEngine;
using Assets.All_Scripts;

public class SingleGameController_1 : MonoBehaviour
{
    public static SingleGameController_1 instance
    {
        get;
        private set;
    }
    public bool isPlayerDead;
    public bool isGameOver;
    public GameObject Canvas;
    public GameObject Skills_Canvas;
    public GameObject PausePanel;
    public GameObject ScoreText;
    public Transform camera_trs;
    public GameObject player;

    public bool is_helmet_on_player = false;
    public bool use_helmet_with_gold_bonus = false;
    public bool use_helmet_with_aim = false;

    public int gold_bonus_count = 0;

    public bool firs_enemy_was_killed = false;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Clearing the flag lets PauseGame's reload and exit actions run again in this scene.
        GlobalVariables.is_exit_or_reload = false;
        Player_statistics.ResetStatistics();
        FloatingTextController.GetCanvas();
    }

    public void PlayerDead()
    {
        isPlayerDead = true;
        // Game over waits one second, and isPlayerDead is already true during that delay.
        Invoke("GameOver", 1f);
    }

    void GameOver()
    {
        isGameOver = true;
        ScoreController.instance.ShowGameOverCanvas();
        Canvas.SetActive(false);
        Skills_Canvas.SetActive(false);
        PausePanel.SetActive(false);
        ScoreText.SetActive(false);
        GameInventoryPanel.instance.Hide();
        GameInventoryPanel.instance.SaveInventory();

        // Counts games that ended before firs_enemy_was_killed was set.
        if (!firs_enemy_was_killed)
        {
            GlobalVariables.deaths_from_first_enemy_count++;
        }
    }

}
