using UnityEngine;

public class ThrowScript : MonoBehaviour {

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
