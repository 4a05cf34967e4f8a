/*
 * Uses one mana item from the player and resets the cooldown and mana buff on every linked skill
 * button; with no items left it only plays a click sound.
 */
using UnityEngine;

public class Btn_ManaItem : MonoBehaviour {
	public GameObject[] buttons;
	public ManaItem manaItem;
	// Use this for initialization
	void Start () {
		manaItem = PlayerController.Instance.GetComponent<ManaItem>();
	}

	public void Use(){
        if (manaItem.CanUseMana() == true)
        {
            manaItem.UseItem();
            // Each entry in buttons must carry an AbstractButtonSkill component, or GetComponent
            // returns null and the call fails.
            foreach (GameObject go in buttons)
            {
                go.GetComponent<AbstractButtonSkill>().coolTime = -1;
                go.GetComponent<AbstractButtonSkill>().BuffMana();
            }
        }
        else
        {
            SoundManager.Instance.MakeClickSound();
        }
	}
}
