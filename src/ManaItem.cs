/*
 * Tracks mana potions, up to five. It loads the count from DataScript, shows it on the Text tagged
 * "ManaButton", and saves each change. Btn_ManaItem checks CanUseMana before calling UseItem and
 * then applies the skill buffs itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaItem : Item
{
    private Text txt_numMana;
    public static ManaItem Instance;
    public GameObject effect;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        currentNum = DataScript.Instance.GetNumItemMana();
        // Throws if no active object has the tag "ManaButton", or if that object has no Text.
        txt_numMana = GameObject.FindGameObjectWithTag("ManaButton").GetComponent<Text>();
        txt_numMana.text = currentNum + "";
    }

    public override void AddItem()
    {
        currentNum++;
        // Example: a count of 5 becomes 6 and is clamped back to 5, so extra pickups at full stock
        // are lost.
        if (currentNum >= 5)
        {
            currentNum = 5;
        }
        SaveData(currentNum);
        SetTxtNumMana(currentNum);
    }
    public override void UseItem()
    {
        if (currentNum > 0)
        {
            SoundManager.Instance.MakeHealSound();
            currentNum--;

            SaveData(currentNum);
            SetTxtNumMana(currentNum);

            effect.SetActive(true);
        }
        else
        {
            SoundManager.Instance.MakeClickSound();
        }
    }

    /// <summary>
    /// Same condition as the guard in UseItem, which lets callers test before they spend.
    /// </summary>
    public bool CanUseMana()
    {
        if (currentNum > 0)
        {
            return true;
        }
        return false;
    }

    public override void SaveData(int num)
    {
        DataScript.Instance.SaveItemMana(num);
    }

    public void SetTxtNumMana(int mana)
    {
        txt_numMana.text = mana + "";
    }
}
