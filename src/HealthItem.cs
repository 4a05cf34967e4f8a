/*
 * Tracks the player's healing potions, up to five. It loads the count from DataScript, shows it on
 * the Text tagged "HealthButton", and saves each change back through SaveData. It must sit on the
 * same GameObject as PlayerController.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthItem : Item
{
    private PlayerController playerController;
    private Text txt_numHealth;
    public GameObject effect;
    public static HealthItem instance;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        currentNum = DataScript.Instance.GetNumItemHealth();
        playerController = GetComponent<PlayerController>();
        // Throws if no active object has the tag "HealthButton", or if that object has no Text.
        txt_numHealth = GameObject.FindGameObjectWithTag("HealthButton").GetComponent<Text>();
        txt_numHealth.text = currentNum + "";
    }

    public override void AddItem()
    {
        currentNum++;
        // Caps the count at 5 with a literal value. The inherited MAX_NUM field is not used for
        // this.
        if (currentNum >= 5)
        {
            currentNum = 5;
        }
        SaveData(currentNum);
        SetTxtNumHealth(currentNum);
    }
    public override void UseItem()
    {
        // A potion is spent only when one is owned and health is below max, so a full-health press
        // costs nothing and only clicks.
        if (currentNum > 0 && playerController.currentHealth < playerController.maxHealth)
        {
            SoundManager.Instance.MakeHealSound();
            effect.SetActive(true);
            currentNum--;
            playerController.IncreaseHealth();
            SaveData(currentNum);
            SetTxtNumHealth(currentNum);
        }
        else
        {
            SoundManager.Instance.MakeClickSound();
        }
    }

    /// <summary>
    /// Heals and shows the effect without using up a potion or saving anything.
    /// </summary>
    public void UseItemBonus()
    {
        effect.SetActive(true);
        playerController.IncreaseHealth();
    }

    public override void SaveData(int num)
    {
        DataScript.Instance.SaveItemHealth(num);
    }

    public void SetTxtNumHealth(int health)
    {
        txt_numHealth.text = health + "";
    }
}
