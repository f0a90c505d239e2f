/*
 * Handles Escape during play by loading a scene chosen from the active scene's name through the
 * shared scene loader. The level1 case also marks an exit as in progress and saves the player's
 * weapons. Scenes not listed here ignore Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.All_Scripts;

public class ExitScript : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Main")
            {
                SELNONO_ScenesLoader.Instance.Load_Scene("MainMenu", true);
            }
            else
            if (SceneManager.GetActiveScene().name == "level0")
            {
                SELNONO_ScenesLoader.Instance.Load_Scene("MainMenu", true);
            }
            else
            if (SceneManager.GetActiveScene().name == "level1")
            {
                SELNONO_ScenesLoader.Instance.Load_Scene("level0", true);
                // Set after the load is requested; while it is true, the guarded reload and exit
                // methods in PauseGame return at once.
                GlobalVariables.is_exit_or_reload = true;
                GameInventoryPanel.instance.player_weapons.SaveWeapons();
            }
            else
            if (SceneManager.GetActiveScene().name == "TwoPlayers")
            {
                SELNONO_ScenesLoader.Instance.Load_Scene("MainMenu", true);
            }



        }
    }
}
