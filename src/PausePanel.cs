/*
 * Pause-menu buttons that resume play, or clear the score and quit, through GameController.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

	public void Resume(){
		SoundManager.Instance.MakeClickSound();
		GameController.Instance.Resume();
		
	}
	public void Quit(){
		SoundManager.Instance.MakeClickSound();
		DataScript.Instance.ResetScore();
		GameController.Instance.Quit ();
	}
}
