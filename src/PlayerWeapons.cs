using UnityEngine;

/// <summary>
/// The weapon id in each of the player's slots.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public int[] weapons_id = new int[3];

    public void SaveWeapons()
    {
        Debug.Log("SaveWeapons");
        for (int i = 0; i < weapons_id.Length; i++)
        {
            PlayerPrefs.SetInt("weapon_slot_" + i, weapons_id[i]);
        }
    }
}
