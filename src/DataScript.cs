/*
 * A persistent singleton that holds score, coins, items and purchase flags, backed by PlayerPrefs.
 * On first run, Start writes a default for each missing key, saves them, and loads coin and item
 * into static fields. The add and buy methods update those fields and write them back. Most
 * getters read PlayerPrefs on each call, so they return saved values rather than cached ones.
 * Flags such as removeAds, DoubleCoin and randomMode are stored as 0 or 1, and any non-zero value
 * reads as true.
 */
using UnityEngine;

public class DataScript : MonoBehaviour
{
    public static DataScript Instance;

    public int currentScore;
    public int highScore;
    /// <summary>
    /// Static, so every DataScript shares this value and it survives when a duplicate is destroyed
    /// in Awake.
    /// </summary>
    public static int coin;
    public static int health;
    public static int mana;
    public static int item;
    public int maxHealth = 6;
    int maxItem = 5;
    /// <summary>
    /// Multiplier for coins from kills: 1 normally, 2 once DoubleCoin is bought.
    /// </summary>
    public int mulCoin = 1;

    void Awake()
    {
        // Keeps the first instance across scene loads; later copies destroy themselves.
        if (Instance == null)
        {
            Instance = this;

            // Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        currentScore = 0;
        // The score panel may not exist in the current scene, so it is updated only when present.
        if (ScorePanel.instance != null)
        {
            ScorePanel.instance.SetScore(currentScore);
        }
        

        // Each missing key gets a default before it is read, so on first run GetInt returns the
        // seeded value.
        if (!PlayerPrefs.HasKey("HiScore"))
        {
            PlayerPrefs.SetInt("HiScore", 0);
        }

        highScore = PlayerPrefs.GetInt("HiScore");

        if (!PlayerPrefs.HasKey("removeAds"))
        {
            PlayerPrefs.SetInt("Coin", 3000);
        }

        if (!PlayerPrefs.HasKey("Item"))
        {
            PlayerPrefs.SetInt("Item", 5);
        }

        if (!PlayerPrefs.HasKey("numItemHealth"))
        {
            PlayerPrefs.SetInt("numItemHealth", 1);
        }

        if (!PlayerPrefs.HasKey("numItemMana"))
        {
            PlayerPrefs.SetInt("numItemMana", 1);
        }

        if (!PlayerPrefs.HasKey("DoubleCoin"))
        {
            PlayerPrefs.SetInt("DoubleCoin", 0);
        }

        // Loaded after the defaults above are written.
        coin = PlayerPrefs.GetInt("Coin");

        item = PlayerPrefs.GetInt("Item");

        // Restores the multiplier from the saved purchase flag.
        if (HasBuyDoubleCoin())
        {
            mulCoin = 2;
        }
        
        if (!PlayerPrefs.HasKey("removeAds"))
        {
            PlayerPrefs.SetInt("removeAds", 0);
        }

        if (!PlayerPrefs.HasKey("currentId"))
        {
            PlayerPrefs.SetInt("currentId", 0);
        }

        if (!PlayerPrefs.HasKey("randomMode"))
        {
            PlayerPrefs.SetInt("randomMode", 0);
        }

        if (!PlayerPrefs.HasKey("characterHealth"))
        {
            PlayerPrefs.SetInt("characterHealth", 4);
        }

        // One Save flushes all the defaults written above.
        PlayerPrefs.Save();
    }

    public bool IsEnableRandomMode()
    {
        int i = PlayerPrefs.GetInt("randomMode");
        if (i == 0)
        {
            return false;
        }
        return true;
    }

    public void TurnOnRandomMode()
    {
        PlayerPrefs.SetInt("randomMode", 1);
        PlayerPrefs.Save();
    }

    public void TurnOffRandomMode()
    {
        PlayerPrefs.SetInt("randomMode", 0);
        PlayerPrefs.Save();
    }

    public int GetCurrentId()
    {
        return PlayerPrefs.GetInt("currentId");
    }

    public void SetCurrentId(int id)
    {
        PlayerPrefs.SetInt("currentId", id);
        PlayerPrefs.Save();
    }

    public void RemoveAds()
    {
        PlayerPrefs.SetInt("removeAds", 1);
        PlayerPrefs.Save();
    }

    public bool IsBuyRemoveAds()
    {
        int i = PlayerPrefs.GetInt("removeAds");
        if (i == 0)
        {
            return false;
        }
        return true;
    }

    public int GetCurrentHealth()
    {
        return PlayerPrefs.GetInt("characterHealth");
    }

    public void UpgradeHealth()
    {
        int health = PlayerPrefs.GetInt("characterHealth");
        health++;
        PlayerPrefs.SetInt("characterHealth", health);
        PlayerPrefs.Save();
    }

    public void UpgradeAllHealth()
    {
        // Each pass saves one point. Example: saved health 4 with maxHealth 6 gives two upgrades,
        // ending at 6; at 6 or more nothing changes.
        while (GetCurrentHealth() < maxHealth)
        {
            UpgradeHealth();
        }
    }

    public void AddScore()
    {
        currentScore ++;
        ScorePanel.instance.SetScore(currentScore);
    }

    public void ResetScore()
    {
        currentScore = 0;
    }

    public void SetHighScore()
    {
        // Example: a current score of 12 over a high score of 9 saves 12; a current score of 7
        // keeps 9 and saves it again.
        highScore = (currentScore > highScore) ? currentScore : highScore;
        SaveHiScore(highScore);
    }

    public int GetHiScore()
    {
        return PlayerPrefs.GetInt("HiScore");
    }

    public void SaveScore()
    {
        PlayerPrefs.SetInt("Score", currentScore);
        PlayerPrefs.Save();
    }

    public int GetScore()
    {
        return PlayerPrefs.GetInt("Score");
    }

    public void SaveHiScore(int hi)
    {
        PlayerPrefs.SetInt("HiScore", hi);
        PlayerPrefs.Save();
    }

    public bool HasBuyDoubleCoin()
    {
        if (PlayerPrefs.GetInt("DoubleCoin") == 0)
        {
            return false;
        }
        return true;
    }

    public void BuyDoubleCoin()
    {
        PlayerPrefs.SetInt("DoubleCoin", 1);
        PlayerPrefs.Save();
        mulCoin = 2;
    }

    public void AddCoin(int num)
    {
        coin += num;

        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.Save();
    }

    public void AddCoinWhenKillEnemy(int num)
    {
        // Example: num 5 with mulCoin 2 adds 10 coins, saves the total and refreshes the coin
        // display.
        coin += (num*mulCoin);
        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.Save();
        UI_Coin.instance.UpdateCoin();
    }

    public int GetCoin()
    {
        // Reads the saved value, not the static coin field.
        return PlayerPrefs.GetInt("Coin");
    }
    

    public void AddRewardCoin(int num)
    {
        coin += num;
        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.Save();
    }

    public void BuyCharacter(int price)
    {
        // Subtracts the price unconditionally, so checking that the player can afford it is up to
        // the caller.
        coin -= price;
        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.Save();
    }

    // chuc nang Item
    public void UseItem()
    {
        AddItem(-1);
    }

    public void AddItem(int num)
    {
        item += num;
        PlayerPrefs.SetInt("Item", item);
    }

    public bool CanBuyHealth()
    {
        // maxItem is 5: a count of 4 allows one more, a count of 5 does not.
        return GetNumItemHealth() < maxItem;
    }

    public bool CanBuyMana()
    {
        return GetNumItemMana() < maxItem;
    }

    public int GetNumItemHealth()
    {
        return PlayerPrefs.GetInt("numItemHealth");
    }

    public void SaveItemHealth(int num)
    {
        PlayerPrefs.SetInt("numItemHealth", num);
        PlayerPrefs.Save();
    }

    public int GetNumItemMana()
    {
        return PlayerPrefs.GetInt("numItemMana");
    }

    public void SaveItemMana(int num)
    {
        PlayerPrefs.SetInt("numItemMana", num);
        PlayerPrefs.Save();
    }

    public void BuyItemHealth()
    {
        // Reads, increments and saves. The cap is checked only by CanBuyHealth, not here.
        int temp = GetNumItemHealth();
        temp++;
        SaveItemHealth(temp);
    }

    public void BuyItemMana()
    {
        int temp = GetNumItemMana();
        temp++;
        SaveItemMana(temp);
    }

    public void BuyItem()
    {
        AddItem(10);
    }
}
