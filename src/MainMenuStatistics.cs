/*
 * Fills the main menu statistics labels once, at Start, from the static lifetime totals in
 * Player_statistics. The labels show whatever those fields hold at that moment. If
 * Player_statistics.Initialize has not run yet, the static ints are still at their default of
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuStatistics : MonoBehaviour
{
    public Text best_score, best_score_2, headshots, headshots_combo, apples, arrows, 
        accuracy, kills, deaths, money_earned;

    // Start is called before the first frame update
    void Start()
    {
        SetStatisticValues();
    }

    private void SetStatisticValues()
    {
        Debug.Log("SetStatisticValues");
        Debug.Log("total_headshots_count= " + Player_statistics.total_headshots_count);
        // Both best-score labels get the same text, e.g. "Best score: 42".
        best_score.text = "Best score: " + Player_statistics.best_score;
        best_score_2.text = best_score.text;

        headshots.text = Player_statistics.total_headshots_count.ToString();
        headshots_combo.text = Player_statistics.total_headshots_combo.ToString();

        apples.text = Player_statistics.total_apples_count.ToString();
        arrows.text = Player_statistics.total_arrows_count.ToString();
        // The value is already a whole percentage capped at 100 by
        // Player_statistics.GetTotalAccuracy, so only the sign is appended.
        accuracy.text = Player_statistics.total_accuracy + "%";

        kills.text = Player_statistics.total_kills.ToString();
        deaths.text = Player_statistics.total_deaths.ToString();
        money_earned.text = Player_statistics.total_money_earned.ToString();

    }

}
