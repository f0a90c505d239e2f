using UnityEngine;

/// <summary>
/// The run's coins and the player's weapons. The run's coins are always money_count +
/// money_count_offset.
/// </summary>
public class GameInventoryPanel : MonoBehaviour
{
    public static GameInventoryPanel instance
    {
        get;
        private set;
    }
    public PlayerWeapons player_weapons;
    public int money_count;
    public int money_count_offset;

    void Awake()
    {
        instance = this;
        PlayerInventory.money_count = PlayerPrefs.GetInt("money_count");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the run's coins to the player's coins and stores them.
    /// </summary>
    public void SaveInventory()
    {
        AddToPlayerMoney(money_count + money_count_offset);
    }

    public void DoubleCoins()
    {
        int extra_coins = money_count + money_count_offset;
        money_count += extra_coins;
        AddToPlayerMoney(extra_coins);
        Player_statistics.AddTotalMoney(extra_coins);
    }

    private void AddToPlayerMoney(int coins)
    {
        PlayerInventory.money_count += coins;
        PlayerPrefs.SetInt("money_count", PlayerInventory.money_count);
    }
}
