/*
 * Shop screen that sells health potions, mana potions and a generic item, and upgrades max health
 * from 4 to 6. Update reads the current max health every frame, sets the label, the black bar
 * width and the upgrade price from it, and disables the button at 6. Each purchase checks the coin
 * balance and charges through AddRewardCoin with a negative amount before granting the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{
    public Image black;
    public Button upgradeBtn;
    public Text priceText;
    public Text currentHealthText;

    public int healthPrice = 100;
    public int manaPrice = 100;
    public int itemPrice = 150;
    public int currentHealth;

    void Update()
    {
        currentHealth = DataScript.Instance.GetCurrentHealth();
        // Only values 4, 5 and 6 change the display. Any other value leaves the text and bar as
        // they were.
        switch (currentHealth)
        {
            case 4:
                currentHealthText.text = "4/6";
                black.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case 5:
                currentHealthText.text = "5/6";
                // The black bar shrinks as health rises: full width at 4, half at 5, none at 6.
                black.transform.localScale = new Vector3(0.5f, 1f, 1f);
                break;
            case 6:
                currentHealthText.text = "6/6";
                black.transform.localScale = new Vector3(0f, 1f, 1f);
                upgradeBtn.interactable = false;
                upgradeBtn.GetComponentInChildren<Text>().text = "max";
                priceText.gameObject.SetActive(false);
                break;
        }
        // Runs even at 6, where the price text is already hidden and GetHealthPrice gives 0.
        priceText.text = GetHealthPrice() + "";
    }

    public void BuyHealth()
    {
        int coin = DataScript.coin;
        // Refuses the purchase when DataScript reports the potion cap or when the player has fewer
        // coins than the price.
        if (DataScript.Instance.CanBuyHealth() == false || coin < healthPrice)
        {
            SoundManager.Instance.MakeClickSound();
            return;
        }
        SoundManager.Instance.MakeHealSound();
        // A negative reward is how coins are deducted. With 250 coins and a price of 100, the
        // balance becomes 150.
        DataScript.Instance.AddRewardCoin(-healthPrice);
        DataScript.Instance.BuyItemHealth();
    }

    public void BuyMana()
    {
        int coin = DataScript.coin;
        if(DataScript.Instance.CanBuyMana() == false || coin < manaPrice)
        {
            SoundManager.Instance.MakeClickSound();
            return;
        }
        SoundManager.Instance.MakeHealSound();
        DataScript.Instance.AddRewardCoin(-manaPrice);
        DataScript.Instance.BuyItemMana();
    }

    public void BuyItem()
    {
        int coin = DataScript.coin;
        if (coin < itemPrice)
        {
            SoundManager.Instance.MakeClickSound();
            return;
        }
        SoundManager.Instance.MakeSwordSound();
        DataScript.Instance.AddRewardCoin(-itemPrice);
        DataScript.Instance.BuyItem();
    }

    public void UpgradeHealth()
    {
        int coin = DataScript.coin;
        // This local variable hides the healthPrice field, so upgrades are priced by max-health
        // level and not at the potion price.
        int healthPrice = GetHealthPrice();
        if (coin < healthPrice)
        {
            SoundManager.Instance.MakeClickSound();
            return;
        }
        SoundManager.Instance.MakeHealSound();
        DataScript.Instance.AddRewardCoin(-healthPrice);
        DataScript.Instance.UpgradeHealth();
    }

    /// <summary>
    /// 4 costs 5000 and 5 costs 10000. At 6, or any other value, the price is 0, but at 6 Update
    /// has already disabled the button.
    /// </summary>
    private int GetHealthPrice()
    {
        switch (currentHealth)
        {
            case 4: return 5000;
            case 5: return 10000;
            default: return 0;
        }
    }
}
