using UnityEngine;

/// <summary>
/// Plays the music on its own AudioSource. It lasts across scene loads, so the music goes on.
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
    public static BackgroundMusic Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayMusic()
    {
        GetComponent<AudioSource>().Play();
    }

    public void StopMusic()
    {
        GetComponent<AudioSource>().Stop();
    }
}
