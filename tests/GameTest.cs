using System.Linq;
using Assets.All_Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game: no objects, cleared PlayerPrefs and settings, and the example's
/// scenes registered with the objects that last across them.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GlobalVariables.sound = GlobalVariables.music = true;
        GlobalVariables.background_id = GlobalVariables.deaths_from_first_enemy_count = 0;
        Player_statistics.Initialize();
        Start_Admob.Instance.reward_video_is_loaded = true;
        My_GoogleAnalytics.Instance.events.Clear();
        Scenes.Start();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(0f);
    }

    protected static void PressEscape()
    {
        Engine.Frame(0f, KeyCode.Escape);
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static T Find<T>() where T : Component
    {
        return Engine.objects.SelectMany(o => o.components).OfType<T>().First();
    }

    protected static bool Exists(GameObject game_object) => Engine.objects.Contains(game_object);
}
