using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill button: coolTime counts down each frame, and the button can be pressed once it is below 0.
/// </summary>
public class AbstractButtonSkill : MonoBehaviour
{
    public float coolTime;
    public float coolDownTime = 5;

    void Update()
    {
        coolTime -= Time.deltaTime;
        GetComponent<Button>().interactable = coolTime < 0;
    }

    /// <summary>
    /// The skill has ended: the wait starts again.
    /// </summary>
    public void Refresh()
    {
        coolTime = coolDownTime;
    }

    /// <summary>
    /// Usable at once.
    /// </summary>
    public void BuffMana()
    {
        coolTime = -1;
    }
}
