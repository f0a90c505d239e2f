// Stand-in for the engine's scene manager (UnityEngine.SceneManagement): loading a scene ends the
// objects that DontDestroyOnLoad did not keep and builds the scene the host registered by that name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            Engine.objects.RemoveAll(o => !o.kept);
            active.name = sceneName;
            builders[sceneName]();
        }

        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
