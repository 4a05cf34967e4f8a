/*
 * Each frame, shows the sprite for the saved character index. -1 means none chosen, and a missing
 * key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharIcon : MonoBehaviour {
    public Sprite[] charSprites;
    public Image img;
	
	// Update is called once per frame
	void Update () {
        int i = PlayerPrefs.GetInt("indexPlayer");
            if(i != -1)
        {
            img.sprite = charSprites[i];
        }
	}
}
