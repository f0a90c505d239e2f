/*
 * Tracks the run score, shows it in game and on the game over panel, and keeps the best score in
 * PlayerPrefs. The score is held as a value plus an offset, and their sum is what is shown,
 * compared and stored. When the run ends, ShowGameOverCanvas updates the best score, shows the run
 * statistics and commits them to Player_statistics. It then reveals the share, continue and
 * rewarded-video buttons through DOTween animations and delayed Invoke calls. A watched reward
 * doubles the coins and plays a coin animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreController : MonoBehaviour
{
    public static ScoreController instance
    {
        get;
        private set;
    }
    public GameObject GameOverCanvas;

    public Text score_text_in_game, score_text_in_game_over_panel, best_score_text, 
        headshots_count_text, shot_down_apples_count_text, released_arrows_count_text, money_count_text, accuracy_text;

    /// <summary>
    /// Hidden value; everywhere in this class the visible score is score + score_offset.
    /// </summary>
    private int score;
    public int best_score;
    public int score_offset;
    public int best_score_offset;
    private float startTime;
    public Leaderboard leader_board;

    [Header("Share")]
    public GameObject share_button;
    public RectTransform share_right;
    public RectTransform new_high_score;

    [Header("Continue Button")]
    public RectTransform continue_button;
    public Text continue_money_count_text;
    public int continue_money_count;
    private bool is_continue_button_was_used = false;

    [Header("Money")]
    public RectTransform money;
    public RectTransform rewarted_button;
    public RectTransform Rewarted_button_20_coins;
    private bool coins_less_20 = false;
    public RectTransform Double_Money;
    public Text double_money_count_text;

    [Header("Total Money Count")]
    public RectTransform total_money_count;
    public Text total_money_count_text;

    public GameObject Panel_double_coins;
    public bool ok_is_pressed = false;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        GameOverCanvas.SetActive(false);

        // Random.Range with ints excludes the upper bound, so score starts between -100 and -11,
        // and the offset cancels it. E.g. score -57 with offset 57 shows 0; after 12 points score
        // is -45 and 12 is shown.
        score = Random.Range(-100, -10);
        score_offset = -score;

        // Moves a score stored under the single best_score key into the b_qar pair and deletes
        // that key. With neither key present, both b_qar keys start at 0.
        if (!PlayerPrefs.HasKey("b_qar"))
        {
            if (!PlayerPrefs.HasKey("best_score"))
            {
                PlayerPrefs.SetInt("b_qar", 0);
                PlayerPrefs.SetInt("b_qar_k", 0);
            }
            else
            {
                best_score = PlayerPrefs.GetInt("best_score");
                PlayerPrefs.SetInt("b_qar", best_score);
                PlayerPrefs.SetInt("b_qar_k", 0);
                PlayerPrefs.DeleteKey("best_score");

                // The moved score is also submitted to the leaderboard.
                leader_board.IncludeScoreInLeaderboard(best_score, best_score_offset);
            }
        }

        // Read back from PlayerPrefs in every case, so the fields match what the branches above
        // wrote.
        best_score = PlayerPrefs.GetInt("b_qar");
        best_score_offset = PlayerPrefs.GetInt("b_qar_k");
        best_score_text.text = "best: " + (best_score + best_score_offset);
    }

    public void AddPoint(int count)
    {
        score += count;
        UpdateScoreCount();
    }

    public void AddPoint()
    {
        score += 1;
        UpdateScoreCount();
    }

    private void UpdateScoreCount()
    {
        score_text_in_game.text = (score + score_offset).ToString();
    }

    public void HideGameOverCanvas()
    {
        GameOverCanvas.SetActive(false);

        HideShareButton();
        HideContinueButton();
    }

    /// <summary>
    /// UpdateBestScore runs before ShowMiniStatistic, so the totals saved there receive the new
    /// best score sum.
    /// </summary>
    public void ShowGameOverCanvas()
    {
        GameOverCanvas.SetActive(true);      
        score_text_in_game_over_panel.text = "Score: " + (score + score_offset);
        My_GoogleAnalytics.Instance.Send_Score(score + score_offset);
        UpdateBestScore();
        ShowMiniStatistic();
        ShowRewardedButton();

        // The continue offer appears at most once per scene instance, only for scores above 10,
        // and one second after the panel opens. Invoke finds the method by its name string.
        if ((score + score_offset) > 10 && !is_continue_button_was_used)
        {
            is_continue_button_was_used = true;
            Invoke("ShowContinueButton", 1f);
        }

    }


    private void UpdateBestScore()
    {
        // The continue price is 1.5 times the coins earned this run, truncated: 15 coins give 22.
        continue_money_count = (int)((GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset) * 1.5f);

        if ((score + score_offset) > (best_score + best_score_offset))
        {
            // The pair is copied as it is, so PlayerPrefs keeps the value and the offset apart,
            // and their sum is the new best.
            best_score = score;
            best_score_offset = score_offset;
            PlayerPrefs.SetInt("b_qar", best_score);
            PlayerPrefs.SetInt("b_qar_k", best_score_offset);
            best_score_text.text = "Best: " + (best_score + best_score_offset);
            leader_board.IncludeScoreInLeaderboard(best_score, best_score_offset);
            // share_button is deactivated. One second later, ShowShareButton animates share_right
            // and new_high_score into view.
            share_button.SetActive(false);
            Invoke("ShowShareButton", 1f);
        }
    }

    private void ShowMiniStatistic()
    {
        headshots_count_text.text = "x " + Player_statistics.headshots_count;
        shot_down_apples_count_text.text = "x " + Player_statistics.apples_count;
        released_arrows_count_text.text = "x " + Player_statistics.arrows_count;

        money_count_text.text = (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset).ToString();
        double_money_count_text.text = (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset).ToString();
        accuracy_text.text = " " + Player_statistics.GetAccuracy() + "%";

        // Commits this run's counters, its coins and the best score sum to the lifetime
        // statistics.
        Player_statistics.SetTotalValues(GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset, best_score + best_score_offset);
    }


    private void ShowShareButton()
    {
        share_right.DOAnchorPos(new Vector2(-120, -120), 0.5f).SetEase(Ease.OutBounce);
        new_high_score.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// Returns share_right and new_high_score to their start state, so ShowShareButton can animate
    /// them again.
    /// </summary>
    private void HideShareButton()
    {
        share_right.anchoredPosition = new Vector2(200, 0);
        new_high_score.localScale = Vector3.zero;
    }

    private void ShowContinueButton()
    {
        continue_money_count_text.text = continue_money_count.ToString();
        continue_button.DOAnchorPos(new Vector2(100, 0), 0.5f).SetEase(Ease.OutBounce);
        total_money_count.gameObject.SetActive(true);
        total_money_count.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);
        // Shows PlayerInventory.money_count next to the price, which was computed from the run
        // coins.
        total_money_count_text.text = PlayerInventory.money_count.ToString();
    }

    private void HideContinueButton()
    {
        continue_button.anchoredPosition = new Vector2(-200, 0);
        Rewarted_button_20_coins.localScale = Vector2.zero;
        rewarted_button.localScale = Vector2.zero;
    }

    private void ShowRewardedButton()
    {
        // The rewarded button needs a loaded video and at least 20 run coins; with 0 to 19 coins
        // nothing is shown here.
        if (Start_Admob.Instance.RewardVideoIsLoaded() && (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset) >= 0)
        {
            if ((GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset) >= 20)
            {

                My_GoogleAnalytics.Instance.We_Showed_Button_Reward(true);
                // The coin display slides first, and the rewarded button grows only when that move
                // completes.
                money.DOAnchorPos(new Vector2(-12f, -43.2f), 0.5f).SetEase(Ease.OutBounce).OnComplete(() =>  
                {
                    rewarted_button.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);
                } );
                coins_less_20 = false;
            }
        }
    }

    public void ShowRewardVideo()
    {
        Start_Admob.Instance.ShowRewardVideo();
    }

    /// <summary>
    /// Doubles the coins, shows the double-coins panel and shrinks the reward and continue buttons.
    /// GiveRewardToPlayer2 follows after five seconds unless it is called sooner.
    /// </summary>
    public void GiveRewardToPlayer()
    {
        GameInventoryPanel.instance.DoubleCoins();
        Panel_double_coins.SetActive(true);
        rewarted_button.DOScale(0f, 0.1f).SetEase(Ease.InBounce);
        continue_button.DOScale(0f, 0.01f);
        Invoke("GiveRewardToPlayer2", 5f);
    }


    public void GiveRewardToPlayer2()
    {
        // Runs once: ok_is_pressed blocks repeats, and CancelInvoke drops the five-second call if
        // this one was triggered earlier.
        if (ok_is_pressed) return;
        ok_is_pressed = true;
        CancelInvoke("GiveRewardToPlayer2");
        Panel_double_coins.SetActive(false);

        // Chained animations: Double_Money grows, then it and the coin display move to the same
        // spot, then Double_Money vanishes and the coin label shows the doubled amount.
        Double_Money.DOScale(1, 0.4f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            money.DOAnchorPos(new Vector2(-12f, -77f), 1f);
            Double_Money.DOAnchorPos(new Vector2(-12f, -77f), 1f).OnComplete(() =>  
            {
                Double_Money.DOScale(0, 0.01f);
                money.DOScale(1.2f, 0.5f).SetEase(Ease.OutBounce);
                money_count_text.text = (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset).ToString();
            } );
        } );

        // The continue button, shrunk in GiveRewardToPlayer, is restored at once while the coin
        // animation is still running.
        continue_button.DOScale(1, 0.1f);
    }






}
