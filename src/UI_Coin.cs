/*
 * Writes DataScript's static coin count into its text label at Start and on each later UpdateCoin
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows DataScript.coin.
/// </summary>
public class UI_Coin : MonoBehaviour
{
    public static UI_Coin instance;
    public Text text;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateCoin();
    }

    public void UpdateCoin()
    {
        text.text = DataScript.coin + "";
    }
}
