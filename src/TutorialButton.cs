/*
 * Marks the how-to-play help as seen, hides it, and loads the tutorial scene by build index.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {

	public GameObject tutorialPanel;
	public int tutorialSenceNumber;
	public void ShowTutorial(){
		SoundManager.Instance.MakeClickSound();
		PlayerPrefs.SetInt("howtoplay",1);
		PlayerPrefs.Save();
		MenuControler.instance.HideHowToPlay();
		Application.LoadLevel(tutorialSenceNumber);
		
	}
}
