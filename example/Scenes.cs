using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene files' part: builds each scene from the project's classes and fills their public
/// fields, as a scene would. Start makes the objects that last across scenes and registers the rest.
/// </summary>
public static class Scenes
{
    public static void Start()
    {
        SceneManager.builders["MainMenu"] = MainMenuScene;
        SceneManager.builders["level0"] = Level0;
        SceneManager.builders["level1"] = Level1;
        SceneManager.builders["Main"] = () => Add<ExitScript>("ExitScript");
        SceneManager.builders["TwoPlayers"] = TwoPlayers;

        Add<Status_Scene>("Status_Scene");
        Add<SELNONO_ScenesLoader>("SELNONO_ScenesLoader");
        var music = new GameObject("BackgroundMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusic>();
    }

    // Runs frames of 1/8 s for the given seconds.
    public static void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 8f; i++) Engine.Frame(0.125f);
    }

    public static void MainMenuScene()
    {
        Add<MainMenu>("MainMenu");
        Fill(Add<MainMenuStatistics>("MainMenuStatistics"));
        Fill(Add<ExitScript2>("ExitScript2")).ExitPanel.SetActive(false);
    }

    public static void Level0()
    {
        // The shop is open, so it has turned ExitScript off.
        var exit_script = Add<ExitScript>("ExitScript");
        exit_script.enabled = false;
        var shop = Add<ExitScriptFromShop>("Shop");
        shop.exit_script = exit_script;
        Fill(shop).MainPanel.SetActive(false);
    }

    public static void Level1()
    {
        Fill(Add<GameInventoryPanel>("GameInventoryPanel"));
        // The game-over panel's reward, high-score and coin signs wait hidden until they are shown.
        var score = Fill(Add<ScoreController>("ScoreController"));
        score.rewarted_button.localScale = Vector3.zero;
        score.Double_Money.localScale = Vector3.zero;
        score.new_high_score.localScale = Vector3.zero;
        score.total_money_count.localScale = Vector3.zero;
        score.total_money_count.gameObject.SetActive(false);
        score.Panel_double_coins.SetActive(false);
        Fill(Add<SingleGameController_1>("SingleGameController_1"));
        AddPauseGame();
        Add<Background>("Background").backgrounds = new[] { Hidden("background_1"), Hidden("background_2"), Hidden("background_3") };
        Add<ExitScript>("ExitScript");

        var floating_text = Hidden("FloatingText");
        var script = floating_text.AddComponent<FloatingText>();
        script.damageText = floating_text.AddComponent<Text>();
        script.life_time = 3f;
        floating_text.SetActive(true);
    }

    public static void TwoPlayers()
    {
        Add<ExitScript>("ExitScript");
        AddPauseGame();
    }

    // The pause panel and its shading wait hidden until the game is paused.
    static void AddPauseGame()
    {
        var pause = Fill(Add<PauseGame>("PauseGame"));
        pause.pause_panel.SetActive(false);
        pause.Shading.SetActive(false);
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    // Gives each public GameObject, component or Sprite field left unset a new object named after
    // the field.
    static T Fill<T>(T script) where T : Component
    {
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null) continue;
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
            else if (field.FieldType == typeof(Sprite)) field.SetValue(script, new Sprite { name = field.Name });
            else if (field.FieldType.IsSubclassOf(typeof(Component))) field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
        }
        return script;
    }
}
