/*
 * Signs the local user in to the platform's social service on request, showing the menu's network
 * popup when that fails. It also submits the saved high score to the leaderboard whose id is set
 * on this object, and opens the leaderboard screen.
 */
using UnityEngine;

/// <summary>
/// The leaderboard through the platform's sign-in service.
/// </summary>
public class GameService : MonoBehaviour
{
    public static GameService Instance;
    public string leaderboardId;

    void Awake()
    {
        Instance = this;
    }

    public bool HasConnected()
    {
        return Social.localUser.authenticated;
    }

    public void ManualConnect()
    {
        Social.localUser.Authenticate(success =>
        {
            if (!success)
            {
                MenuScreenScript.instance.ShowStateNetworkPopup();
            }
        });
    }

    public void SubmitScore()
    {
        Social.ReportScore(DataScript.Instance.GetHiScore(), leaderboardId, success => { });
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
