/*
 * Handles main-menu actions: it starts the game when CharacterSystem allows it, shows the
 * leaderboard or asks for a sign-in, opens the store page, and wipes saved data.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;

public class MenuScreenScript : MonoBehaviour
{
    public GameObject stateNetwordPopup;
    public static MenuScreenScript instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void StartGame()
    {
        if (CharacterSystem.instance.CanPlay() == true)
        {
            // Application.LoadLevel takes effect after the current frame, so the id and sound
            // calls below still run before the scene changes.
            Application.LoadLevel(1);
            DataScript.Instance.SetCurrentId(CharacterSystem.currentId);
            SoundManager.Instance.MakeUnlockSound();
        }else{
            SoundManager.Instance.MakeClickSound();
        }       
    }

    public void ShowLeaderBoard(){
        // When there is no connection, this only starts a manual connect. The user has to press
        // again to see the board.
        if (GameService.Instance.HasConnected() == true)
        {
            GameService.Instance.SubmitScore();
            GameService.Instance.ShowLeaderBoard();
        }
        else
        {
           GameService.Instance.ManualConnect();
        }
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void HideStateNetworkPopup()
    {
        stateNetwordPopup.SetActive(false);
    }

    public void ShowStateNetworkPopup()
    {
        stateNetwordPopup.SetActive(true);
    }

    public void ResetData()
    {
        // Deletes every PlayerPrefs key, including the daily-reward, tutorial, rate and like
        // flags, so each Awake or Start seeds its defaults again on the next load.
        PlayerPrefs.DeleteAll();
    }
}
