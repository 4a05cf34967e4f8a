/*
 * Enables the daily-reward button only when DailyRewardController says a reward is pending, and
 * opens the reward scroll panel on press.
 */
using UnityEngine;
using UnityEngine.UI;


public class DailyRewardButton : MonoBehaviour {

	public GameObject scrollDailyRewardPanel;
	private int rewardValue = 100;
	// Use this for initialization
	void Start () {
		// Relies on DailyRewardController.instance being set in its Awake, which runs before this
		// Start.
		if(DailyRewardController.instance.CanGetReward() == true){
			GetComponent<Button>().interactable = true;
		}else{
			GetComponent<Button>().interactable = false;
			GetComponent<Animator>().enabled = false;
		}
	}

	public void GetReward(){
		scrollDailyRewardPanel.SetActive(true);
		GetComponent<Button>().interactable = false;
		GetComponent<Animator>().enabled = false;
		SoundManager.Instance.MakeClickSound();
	}
}
