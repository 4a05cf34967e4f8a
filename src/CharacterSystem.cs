/*
 * Drives a character-selection screen: a static current index cycles through a sprite array, and
 * each change refreshes the shown sprite and an unlock button. The button shows the character's
 * name and is disabled if owned, or shows its coin price and is enabled if not. Ownership is
 * stored in PlayerPrefs under the id as a decimal string, with value 1 meaning unlocked. Unlocking
 * checks DataScript.coin against the price, writes and saves the flag, then has DataScript charge
 * the price. Start reads the saved id from DataScript, and SaveCurrentId writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSystem : MonoBehaviour {

	public int maxId;
	public Sprite[] sprites;
	public Image characterImage;


	public Text unlockBtnText;
	public Button unlockButton;

	/// <summary>
	/// Static, so every reader sees one shared selection, and Start overwrites it from DataScript.
	/// </summary>
	public static int currentId=0;
	public static CharacterSystem instance;
	public int numChar;

	private int version=2;


	void Awake(){

		instance = this;
	}

	void Start(){		
		currentId = DataScript.Instance.GetCurrentId ();
		characterImage.sprite = sprites [currentId];
		UpdateUnlockButtonText ();
	}

	public void Next(){
		SoundManager.Instance.MakeClickSound();

		// Wraps past maxId back to 0; for example, with maxId 21, id 21 goes to 0. sprites must
		// hold at least maxId+1 entries.
		currentId += 1;
		if (currentId > maxId) {
			currentId = 0;
		}
		characterImage.sprite = sprites [currentId];
		UpdateUnlockButtonText ();
		TutorialStateMachine.instance.ChangeCharacter ();
	}

	public void Previous(){
		SoundManager.Instance.MakeClickSound();
		// Going below 0 wraps to maxId.
		currentId -= 1;
		if (currentId < 0) {
			currentId = maxId;
		}
		characterImage.sprite = sprites [currentId];
		UpdateUnlockButtonText ();
		TutorialStateMachine.instance.ChangeCharacter ();
	}

	public void UpdateUnlockButtonText(){
		if (HasUnlock (currentId)) {
			unlockBtnText.text = GetCharName (currentId);
			unlockButton.interactable = false;
		} else {
			unlockBtnText.text = GetPriceOfChar (currentId) + "";
			unlockButton.interactable = true;
		}
	}

	public bool HasUnlock(int id){
		// The key is just the id as text, such as "5". A missing key reads as 0, so the character
		// counts as not owned.
		string key = "" + id;
		if (PlayerPrefs.GetInt (key) == 1) {
			return true;
		} else {
			return false;
		}
	}


	public void SaveCurrentId(){
		DataScript.Instance.SetCurrentId (currentId);
	}
	/// <summary>
	/// Ids without a case fall through to 5000.
	/// </summary>
	public int GetPriceOfChar(int id){
		
		switch (id) {
		case 0: return 3000;
		case 1: return 3000;
		case 2: return 3000;
		case 3: return 3000;
		case 4: return 3000;
		case 5: return 5000;
		case 6: return 5000;
		case 7: return 3000;
		case 8: return 5000;
		case 9: return 5000;
		case 10: return 5000;
		case 11: return 7000;
		case 12: return 7000;
		case 13: return 7000;
		case 14: return 10000;
		case 15: return 12000;
		case 16: return 12000;
		case 17: return 20000; 
		case 18: return 20000; 
		case 19: return 25000;
		case 20: return 30000;
		case 21: return 5000;
		}

		return 5000;
	}

	public string GetCharName(int id){
		switch (id) {
		case 0: return "GokZ";
		case 1: return "VegetZ";
		case 2: return "PicolZ";
		case 3: return "GohaZ";
		case 4: return "FrieaZ";
		case 5: return "TrunksZ";
		case 6: return "TienZ";
		case 7: return "KrilinZ";
		case 8: return "Goten";
		case 9: return "Trunks";
		case 10: return "P-Cell";
		case 11: return "Majin-V";
		case 12: return "M-Gohan";
		case 13: return "Vegito";
		case 14: return "Barock";
		case 15: return "Gold-Fide";
		case 16: return "SSJ3";
		case 17: return "SSJ4-Gok";
		case 18: return "Veg-SSJ4"; 
		case 19: return "Future Trunks";
		case 20: return "Blue SSJ";
		case 21: return "Enel";
		}
		return "Hero";
	}

	public bool CanPlay ()
	{
		if (HasUnlock (currentId)) {
			return true;
		} else {
			return false;
		}
	}

	public void Unlock(){
		string key = "" + currentId;
		// The flag is saved before DataScript deducts the coins.
		if (DataScript.coin >= GetPriceOfChar (currentId)) {

			PlayerPrefs.SetInt (key, 1);
			PlayerPrefs.Save ();
			DataScript.Instance.BuyCharacter (GetPriceOfChar (currentId));
			SoundManager.Instance.MakeUnlockSound ();
			UpdateUnlockButtonText ();
			TutorialStateMachine.instance.UnlockBtnClick ();

		} else {
			SoundManager.Instance.MakeClickSound ();
		}
	}

	public void UnlockAll(){
		// Writes keys "0" through maxId inclusive.
		for (int i = 0; i < maxId + 1; i++) {
			PlayerPrefs.SetInt ("" + i, 1);
		}
		PlayerPrefs.Save ();
	}
}
