/*
 * Leaves the shop view, by Escape or by the Back button. It restores the main panel, hides the
 * shop coins, the weapon slots and the current panel, and re-enables the ExitScript component so
 * its Escape handling runs again.
 */
using UnityEngine;

public class ExitScriptFromShop : MonoBehaviour
{
    public GameObject MainPanel, ShopCoins;
    public GameObject CurrentPanel;
    public GameObject Weapons_slots_panel;
    public ExitScript exit_script;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exit_script.enabled = true;

            MainPanel.SetActive(true);
            ShopCoins.SetActive(false);
            Weapons_slots_panel.SetActive(false);

            CurrentPanel.SetActive(false);
        }
    }

    public void Back()
    {
        exit_script.enabled = true;

        MainPanel.SetActive(true);
        ShopCoins.SetActive(false);
        Weapons_slots_panel.SetActive(false);
        CurrentPanel.SetActive(false);
    }


}
