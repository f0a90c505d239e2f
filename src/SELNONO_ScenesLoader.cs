using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name. It lasts across scene loads.
/// </summary>
public class SELNONO_ScenesLoader : MonoBehaviour
{
    public static SELNONO_ScenesLoader Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Load_Scene(string scene_name, bool is_async)
    {
        if (is_async) SceneManager.LoadSceneAsync(scene_name);
        else SceneManager.LoadScene(scene_name);
    }
}
