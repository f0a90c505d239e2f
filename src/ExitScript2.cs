/*
 * Runs Escape on the main menu in two steps: the first press hides the other panels and shows the
 * exit panel, and a later press quits through MainMenu.
 */
using UnityEngine;

public class ExitScript2 : MonoBehaviour
{
    public GameObject PlayPanel, InfoPanel, SettingsPanel, Privacy_preferences, ExitPanel, StatisticPanel;
    /// <summary>
    /// Set by the first Escape. While it is true, each further Escape calls MainMenu.Instance.Exit,
    /// until ResetExitBool clears it.
    /// </summary>
    private bool exit_bool = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(exit_bool == false)
            {
                PlayPanel.SetActive(false);
                InfoPanel.SetActive(false);
                SettingsPanel.SetActive(false);
                Privacy_preferences.SetActive(false);
                ExitPanel.SetActive(true);
                StatisticPanel.SetActive(false);
                exit_bool = true;
            }
            else
            {
                MainMenu.Instance.Exit();
            }
            
            
        }
    }

    public void ResetExitBool()
    {
        exit_bool = false;
    }

}
