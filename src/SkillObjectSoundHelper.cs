/*
 * Plays the sword sound through SoundManager when MakeSwordSound1 is called.
 */
using UnityEngine;

public class SkillObjectSoundHelper : MonoBehaviour {

    
        public void MakeSwordSound1()
        {
            SoundManager.Instance.MakeSwordSound();
        }
    
}
