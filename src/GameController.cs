using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game scene: brings the chosen fighter into play, pauses and resumes, quits through the ad
/// manager, and ends the game. players holds one inactive fighter per fighter index.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public GameStateManager GSM;
    public GameObject[] players;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public float delayGameOver = 1f;

    /// <summary>
    /// Coins a replay pays; the double-coin video doubles them.
    /// </summary>
    public int currentCoin;

    void Awake()
    {
        Instance = this;
        GSM = GameStateManager.Instance();
        GSM.gameState = GameState.Playing;
        DataScript.Instance.ResetScore();
        players[ChooseFighter()].SetActive(true);
    }

    /// <summary>
    /// The saved fighter, or in random mode any unlocked one (its PlayerPrefs key holds 1).
    /// </summary>
    int ChooseFighter()
    {
        if (!DataScript.Instance.IsEnableRandomMode())
        {
            return DataScript.Instance.GetCurrentId();
        }
        List<int> unlocked = new List<int>();
        for (int i = 0; i < players.Length; i++)
        {
            if (PlayerPrefs.GetInt(i + "") == 1)
            {
                unlocked.Add(i);
            }
        }
        return unlocked.Count == 0 ? DataScript.Instance.GetCurrentId() : unlocked[Random.Range(0, unlocked.Count)];
    }

    public void Pause()
    {
        GSM.gameState = GameState.Paused;
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void Resume()
    {
        GSM.gameState = GameState.Playing;
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    public void Quit()
    {
        Time.timeScale = 1;
        AdmobManager.Instance.currentTypeActionWhenCloseFullAds = AdmobManager.TypeActionWhenCloseFullAds.QUIT;
        AdmobManager.Instance.CheckTimeToShowFullBanner();
    }

    public void AddCoinWhenReplay()
    {
        DataScript.Instance.AddRewardCoin(currentCoin);
    }

    public IEnumerator GameOver()
    {
        yield return new WaitForSeconds(delayGameOver);
        DataScript.Instance.SaveScore();
        DataScript.Instance.SetHighScore();
        gameOverPanel.SetActive(true);
    }
}
