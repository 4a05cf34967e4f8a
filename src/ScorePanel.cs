using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score of the game being played.
/// </summary>
public class ScorePanel : MonoBehaviour
{
    public static ScorePanel instance;
    public Text text;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SetScore(DataScript.Instance.currentScore);
    }

    public void SetScore(int score)
    {
        text.text = score + "";
    }
}
