/*
 * Walks a first-time player through the menu tutorial. A "firstTime" PlayerPrefs value of 1 starts
 * it, and Next, UnlockBtnClick and ChangeCharacter move it on. Once it is finished the value is
 * set to 0, so later launches skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStateMachine : MonoBehaviour {

	public static TutorialStateMachine instance;
	public GameObject buttonGroup;
	public GameObject welcomePanel;
	public GameObject howToChangeCharacterGroup;
	public GameObject howToChangeCharacterLeftArrow;
	public GameObject howToUnlockGroup;
	public GameObject howToPlayGroup;
	public GameObject dailyRewardBtn;
	public bool isFirstimePlay;
	public int currentStep = 1;
	public int numPressLeftRightBtn;
	public int MAX_NUM_PRESS = 4;
	// Use this for initialization
	void Awake () {
		instance = this;
		if(PlayerPrefs.HasKey("firstTime") == false){
			PlayerPrefs.SetInt("firstTime",1);
			PlayerPrefs.Save();
		}
		
		// Every tutorial method checks this and does nothing once it is false.
		isFirstimePlay = PlayerPrefs.GetInt("firstTime") == 1;
		if(isFirstimePlay){
			ShowWelcomePanel();
		}
	}

	public void ShowWelcomePanel(){
		welcomePanel.SetActive(true);
		buttonGroup.SetActive(false);
		dailyRewardBtn.SetActive(false);
	}

	public void Next(){
		if(isFirstimePlay == false){
			return;
		}
		// Step 1 swaps the welcome panel for the change-character hint. Step 2 hides the left
		// arrow and shows the unlock hint. Step 3 finishes the tutorial and saves the chosen
		// character.
		switch(currentStep){
		case 1:
			welcomePanel.SetActive(false);
			howToChangeCharacterGroup.SetActive(true);
			break;
		case 2:
			howToChangeCharacterLeftArrow.SetActive(false);
			howToUnlockGroup.SetActive(true);
			break;
		case 3:
			Debug.Log("ShowPanel tutorial");
			howToUnlockGroup.SetActive(false);
			howToChangeCharacterGroup.SetActive(false);
			howToPlayGroup.SetActive(true);
			buttonGroup.SetActive(true);
			PlayerPrefs.SetInt("firstTime",0);
			PlayerPrefs.Save();
			CharacterSystem.instance.SaveCurrentId();
			break;
		}
		// Keeps counting past 3, so further Next calls match no case and change nothing. Step 3
		// does not clear isFirstimePlay.
		currentStep ++;
	}

	/// <summary>
	/// Skips straight to the end of the tutorial. Unlike step 3 of Next, it also clears
	/// isFirstimePlay, so later calls return early.
	/// </summary>
	public void UnlockBtnClick(){
		if(isFirstimePlay == false){
			return;
		}
		howToUnlockGroup.SetActive(false);
		howToChangeCharacterGroup.SetActive(false);
		howToPlayGroup.SetActive(true);
		buttonGroup.SetActive(true);
		PlayerPrefs.SetInt("firstTime",0);
		PlayerPrefs.Save();
		isFirstimePlay = false;
		CharacterSystem.instance.SaveCurrentId();
	}

	public void ChangeCharacter(){
		if(isFirstimePlay == false){
			return;
		}
		numPressLeftRightBtn ++;
		// Equality means Next fires exactly once, on the fourth press, and further presses pass
		// the limit without firing again.
		if(numPressLeftRightBtn == MAX_NUM_PRESS){
			Next();
		}
	}

	public void FinishTutorial(){
		howToPlayGroup.SetActive(false);
	}
}
