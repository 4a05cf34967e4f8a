using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Mirrors the static coin count into its label every frame, so any change to DataScript.coin shows
/// up on the next frame.
/// </summary>
public class CoinScript : MonoBehaviour
{

    public Text numCoin;

    // Use this for initialization
    void Start()
    {
        numCoin.text = DataScript.coin + "";
    }

    // Update is called once per frame
    void Update()
    {
        numCoin.text = DataScript.coin + "";
    }
}
