/*
 * Mirrors DataScript's random-mode setting in a toggle and writes the change back on each click.
 */
using UnityEngine;
using UnityEngine.UI;
public class TogleRandomMode : MonoBehaviour {

	public Toggle togle;

	// Use this for initialization
	void Start () {
		bool enable = DataScript.Instance.IsEnableRandomMode();
		// Only ever turns the toggle on here. When the mode is off, the toggle keeps its scene
		// default.
		if(enable == true){
			togle.isOn = true;
		}
	}

	public void TogleClick(){
		SoundManager.Instance.MakeSwitchSound();
		if(togle.isOn == false){
			DataScript.Instance.TurnOffRandomMode();
		}else{
			DataScript.Instance.TurnOnRandomMode();
		}
	}
}
