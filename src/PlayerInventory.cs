/// <summary>
/// The player's total coins.
/// </summary>
public class PlayerInventory
{
    public static int money_count;
}
