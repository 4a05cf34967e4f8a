/*
 * Both buttons play a click and hide this panel. Neither one grants the reward.
 */
using UnityEngine;

public class ReceiveRewardPanel : MonoBehaviour
{

    public int rewardValue;
    public void GetReward()
    {
        SoundManager.Instance.MakeClickSound();
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        SoundManager.Instance.MakeClickSound();
        gameObject.SetActive(false);
    }
}
