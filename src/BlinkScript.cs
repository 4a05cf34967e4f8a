using UnityEngine;

/// <summary>
/// Runs the fighter's blink on this object, so the fighter's own StopAllCoroutines at each dash
/// does not cut it short.
/// </summary>
public class BlinkScript : MonoBehaviour
{
    public static BlinkScript instance;

    void Awake()
    {
        instance = this;
    }

    public void BlinkWhenGetHit()
    {
        StartCoroutine(PlayerController.Instance.BlinkOut());
    }
}
