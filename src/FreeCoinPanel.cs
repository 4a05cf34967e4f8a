/*
 * Runs the free-coin panel. Liking and rating each open a URL and pay their reward once, which is
 * tracked by the "like" and "rate" PlayerPrefs flags. The rewarded-video button is enabled only
 * when AdmobManager reports both that the wait has passed and that a video is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinPanel : MonoBehaviour {

	public Button watchBtn;
	public Text rateCoinTxt;
	public Text likeCoinTxt;
	public string fanpageUrl;
	public string appUrl;
	public int likeReward;
	public int rateReward;
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.HasKey ("rate") == false) {
			PlayerPrefs.SetInt("rate", 0);
		}
		if (PlayerPrefs.HasKey ("like") == false) {
			PlayerPrefs.SetInt("like", 0);
		}
	}

	void OnEnable(){
		int rate = PlayerPrefs.GetInt("rate");
		// Any nonzero value means this reward was already paid.
		if (rate != 0) {
			rateCoinTxt.text = "Received";
		}
		
		int like = PlayerPrefs.GetInt("like");
		if(like != 0){
			likeCoinTxt.text = "Received";
		}

		// Rechecked on every enable, because ad readiness can change while the panel is hidden.
		if(AdmobManager.Instance.CheckTimeToShowRewardButton() && AdmobManager.Instance.HasLoadVideo()){
			watchBtn.interactable = true;
		}else{
			watchBtn.interactable = false;
		}
	}

	public void RewardBtnClick(){
		AdmobManager.Instance.currentRewardVideoMode = AdmobManager.Instance.MODE_ADDCOIN;
		AdmobManager.Instance.ShowRewardVideoResetTime();
		watchBtn.interactable = false;
	}

	public void LikeBtnClick(){
		Application.OpenURL(fanpageUrl);
		int like = PlayerPrefs.GetInt("like");
		// The URL opens on every click, but coins are added only while the flag is still 0.
		if(like == 0){
			DataScript.Instance.AddCoin(likeReward);
			PlayerPrefs.SetInt("like",1);
			likeCoinTxt.text = "Received";
		}
	}

	public void RateBtnClick(){
		Application.OpenURL(appUrl);
		int rate = PlayerPrefs.GetInt("rate");
		if(rate == 0){
			DataScript.Instance.AddCoin(rateReward);
			PlayerPrefs.SetInt("rate",1);
			rateCoinTxt.text = "Received";
		}
	}

	public void Close(){
		gameObject.SetActive(false);
	}
}
