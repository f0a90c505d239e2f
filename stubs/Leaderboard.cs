// Stand-in for the leaderboard service: keeps the best score reported (score + offset) and logs it.
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
    public int best_reported;

    public void IncludeScoreInLeaderboard(int score, int offset)
    {
        if (score + offset > best_reported) best_reported = score + offset;
        Debug.Log("Leaderboard: best " + best_reported);
    }
}
