/*
 * Deactivates its own GameObject time seconds after each enable, so every reactivation restarts
 * the countdown.
 */
using UnityEngine;
using System.Collections;

public class BuuCenterObject : MonoBehaviour {
    public float time;
    void OnEnable()
    {
        StartCoroutine("AutoStop");
    }
    IEnumerator AutoStop()
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);

    }
}
