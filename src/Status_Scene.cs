using UnityEngine;

/// <summary>
/// Counts level loads. It lasts across scene loads.
/// </summary>
public class Status_Scene : MonoBehaviour
{
    public static Status_Scene Inst
    {
        get;
        private set;
    }
    public int count_load_level1_scene = 0;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }
}
