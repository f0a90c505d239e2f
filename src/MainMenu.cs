using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
        // Loads the lifetime statistics before MainMenuStatistics shows them in its Start.
        Player_statistics.Initialize();
    }

    public void Exit()
    {
        Debug.Log("Exit");
        Application.Quit();
    }
}
