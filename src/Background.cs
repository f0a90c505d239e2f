/*
 * Advances the shared background id by one, wrapping to 0 past backgrounds.Length, and activates
 * only backgrounds[id - 1]; with three backgrounds the id runs 1, 2, 3, 0, and 0 hides them all.
 */
using UnityEngine;
using Assets.All_Scripts;

/// <summary>
/// Background id 0 is no background; id n shows backgrounds[n - 1] only.
/// </summary>
public class Background : MonoBehaviour
{
    public static Background instance
    {
        get;
        private set;
    }
    public GameObject[] backgrounds;

    void Awake()
    {
        instance = this;
    }

    public void ChangeBackground()
    {
        GlobalVariables.background_id++;
        if (GlobalVariables.background_id > backgrounds.Length) GlobalVariables.background_id = 0;

        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(i + 1 == GlobalVariables.background_id);
        }
    }
}
