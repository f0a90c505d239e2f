/*
 * Keeps player statistics in static fields: lifetime totals loaded from and saved to PlayerPrefs,
 * and per-run counters updated during a game. Initialize loads the totals, and ResetStatistics
 * clears the run counters. ArrowHit records each shot's outcome, and SetTotalValues folds the run
 * into the totals and saves them. Accuracy is derived from hits and arrows rather than read back
 * from storage.
 */
using UnityEngine;

public class Player_statistics : MonoBehaviour
{
    /// <summary>
    /// Lifetime totals. The headshot combo is a record, not a sum. best_score is loaded from the
    /// b_qar keys that ScoreController writes.
    /// </summary>
    public static int total_headshots_count;
    public static int total_headshots_combo;
    public static int total_apples_count;
    public static int total_arrows_count;
    public static int total_number_of_hits;
    public static int total_accuracy;
    public static int total_kills;
    public static int total_deaths;
    public static int total_money_earned;
    public static int best_score;

    /// <summary>
    /// Per-run counters, cleared by ResetStatistics. arrows_count, apples_count and kills_count are
    /// not changed anywhere else in this class.
    /// </summary>
    public static int headshots_count;
    public static int headshots_in_row;
    public static int apples_count;
    public static int number_of_hits;
    public static int arrows_count;
    public static int kills_count;

    public static void Initialize()
    {
        total_headshots_count = PlayerPrefs.GetInt("total_headshots_count");
        total_headshots_combo = PlayerPrefs.GetInt("total_headshots_combo");
        total_apples_count = PlayerPrefs.GetInt("total_apples_count");
        total_arrows_count = PlayerPrefs.GetInt("total_arrows_count");
        total_number_of_hits = PlayerPrefs.GetInt("total_number_of_hits");
        // Computed from the hit and arrow totals read just above, so those two reads must come
        // first.
        total_accuracy = Player_statistics.GetTotalAccuracy();
        total_kills = PlayerPrefs.GetInt("total_kills");
        total_deaths = PlayerPrefs.GetInt("total_deaths");
        total_money_earned = PlayerPrefs.GetInt("total_money_earned");
        best_score = GetBestScore();
    }

    public static void ResetStatistics()
    {
        headshots_count = 0;
        headshots_in_row = 0;
        apples_count = 0;
        number_of_hits = 0;
        arrows_count = 0;
        kills_count = 0;
    }

    /// <summary>
    /// Only a headshot hit with increase_headshot_counter set extends the streak. A miss or a body
    /// hit resets headshots_in_row, and a headshot without the flag leaves it unchanged. E.g.
    /// headshot, headshot, then a body hit gives headshots_count 2 and a streak back at 0, and
    /// lifts total_headshots_combo to 2 if it was lower.
    /// </summary>
    public static void ArrowHit(bool is_hit, bool is_headshot, bool increase_headshot_counter)
    {
        if (is_hit)
        {
            number_of_hits++;

            if (is_headshot)
            {
                if (increase_headshot_counter)
                {
                    headshots_in_row++;
                    headshots_count++;

                    // The record changes at once in memory, but it reaches PlayerPrefs only when
                    // SaveTotalValues runs.
                    if (total_headshots_combo < headshots_in_row)
                    {
                        total_headshots_combo = headshots_in_row;
                    }
                }
            }
            else
            {
                headshots_in_row = 0;
            }
        }
        else
        {
            headshots_in_row = 0;
        }

        
    }

    /// <summary>
    /// money is the coins earned this run. Each call adds one death.
    /// </summary>
    public static void SetTotalValues(int money, int best_score_sum)
    {
        total_headshots_count += headshots_count;
        total_apples_count += apples_count;
        total_arrows_count += arrows_count;
        total_number_of_hits += number_of_hits;
        // Recomputed after the hit and arrow totals grow, so the result includes this run.
        total_accuracy = Player_statistics.GetTotalAccuracy();
        total_kills += kills_count;
        total_deaths += 1;
        total_money_earned += money;
        // Replaced, not added. SaveTotalValues does not write this field; ScoreController keeps
        // the best score in the b_qar keys.
        best_score = best_score_sum;
        Player_statistics.SaveTotalValues();
    }

    private static void SaveTotalValues()
    {
        PlayerPrefs.SetInt("total_headshots_count", total_headshots_count);
        PlayerPrefs.SetInt("total_headshots_combo", total_headshots_combo);
        PlayerPrefs.SetInt("total_apples_count", total_apples_count);
        PlayerPrefs.SetInt("total_arrows_count", total_arrows_count);
        PlayerPrefs.SetInt("total_number_of_hits", total_number_of_hits);
        PlayerPrefs.SetInt("total_accuracy", total_accuracy);
        PlayerPrefs.SetInt("total_kills", total_kills);
        PlayerPrefs.SetInt("total_deaths", total_deaths);
        PlayerPrefs.SetInt("total_money_earned", total_money_earned);
    }

    /// <summary>
    /// Adds money outside the end-of-run path and saves only the money total.
    /// </summary>
    public static void AddTotalMoney(int money)
    {
        Debug.Log("AddTotalMoney = " + money);
        total_money_earned += money;
        Player_statistics.SaveTotalMoney();
    }

    public static void SaveTotalMoney()
    {
        

        PlayerPrefs.SetInt("total_money_earned", total_money_earned);
    }



    /// <summary>
    /// Whole-number percentage of this run's arrows that hit, truncated and capped at 100. For
    /// example, 7 hits from 10 arrows give 70, 2 from 3 give 66, and no arrows give 0.
    /// </summary>
    public static int GetAccuracy()
    {
        int accuracy;
        if (arrows_count > 0)
        {
            accuracy = (int)(((float)number_of_hits / arrows_count) * 100f);
        }
        else
        {
            accuracy = 0;
        }

        if (accuracy > 100) accuracy = 100;

        return accuracy;
    }

    /// <summary>
    /// Same rule over the lifetime totals; it also stores the result in total_accuracy.
    /// </summary>
    public static int GetTotalAccuracy()
    {
        if (total_arrows_count > 0)
        {
            total_accuracy = (int)(((float)total_number_of_hits / total_arrows_count) * 100f);
        }
        else
        {
            total_accuracy = 0;
        }

        if (total_accuracy > 100) total_accuracy = 100;

        return total_accuracy;
    }

    /// <summary>
    /// Prefers the b_qar pair, whose sum is the best score, e.g. -45 and 57 give 12. It falls back
    /// to the single best_score key and returns 0 when neither exists.
    /// </summary>
    private static int GetBestScore()
    {
        if (!PlayerPrefs.HasKey("b_qar"))
        {

            if (!PlayerPrefs.HasKey("best_score"))
            {
                return 0;
            }
            else
            {
                
                return PlayerPrefs.GetInt("best_score");

            }
        }
        return PlayerPrefs.GetInt("b_qar") + PlayerPrefs.GetInt("b_qar_k");
    }

}
