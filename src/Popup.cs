using UnityEngine;

/// <summary>
/// Registers the static instance on Start; Show does nothing.
/// </summary>
public class Popup : MonoBehaviour {

	public static Popup instance;
	// Use this for initialization
	void Start () {
		instance = this;
	}

    public void Show()
    {
       
    }
}
