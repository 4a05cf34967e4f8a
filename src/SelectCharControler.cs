/*
 * Sets the shared static character id to 1 each time this component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCharControler : MonoBehaviour
{

    public static int currentCharId;
    public Image charIcon;
    public Sprite[] chars;
    public Button[] buttons;
    // Use this for initialization
    void Start()
    {
        currentCharId = 1;
    }
}
