/*
 * Shows the score and best score when enabled, and routes replay, rating, sharing and quitting to
 * GameController, AdmobManager and the browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour {

	public Text txtScore;
	public Text txtHiScore;
	public GameObject leaderBoardBtn;

	void OnEnable(){
		txtScore.text = DataScript.Instance.GetScore() + "";
		txtHiScore.text = DataScript.Instance.GetHiScore() + "";
	}

	public void Replay(){
		// Puts the time scale back to normal before the replay flow begins.
		Time.timeScale = 1;
		GameController.Instance.AddCoinWhenReplay();
        // Sets the action before CheckTimeToShowFullBanner so AdmobManager already holds REPLAY
        // when the check runs.
        AdmobManager.Instance.currentTypeActionWhenCloseFullAds = AdmobManager.TypeActionWhenCloseFullAds.REPLAY;
		AdmobManager.Instance.CheckTimeToShowFullBanner();
	}

	public void Share(){
		SoundManager.Instance.MakeClickSound();
		Application.OpenURL("https://www.facebook.com/example.page/");
	}

	public void Rate(){
		SoundManager.Instance.MakeClickSound();
		string link = "https://play.google.com/store/apps/details?id=" + AdmobManager.Instance.appPackage;
		Application.OpenURL(link);
	}

	/// <summary>
	/// Static, yet does the same as Back.
	/// </summary>
	public static void Quit(){
		SoundManager.Instance.MakeClickSound();
		GameController.Instance.Quit ();
	}

	public void Back(){
		SoundManager.Instance.MakeClickSound();
		GameController.Instance.Quit ();
	}
}
