/*
 * Keeps the character shop's state in PlayerPrefs. indexPlayer holds the selected character or -1,
 * and keys "0" to "21" hold 1 for unlocked and 0 for locked, with "0" unlocked by default. Start
 * seeds missing keys, picks the highlighted button and copies the icons onto the buttons.
 * CharButton then calls HasUnlock, CanUnlock, UnlockChar and SelectChar. Selections and unlocks
 * are saved at once, and Play stores the choice under currentId before loading scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharSelectionControler : MonoBehaviour {
    public Sprite[] icons;
    public Image sprite;
    public int currentIndex;
    /// <summary>
    /// Assigned in Start, not Awake, so scripts that read it in their own Start depend on this
    /// Start running first.
    /// </summary>
    public static CharSelectionControler instance;

    public CharButton[] charButtons;
    CharButton currentSelectedButton;

    public GameObject alertPanel;
    // Use this for initialization
    void Start () {
        instance = this;
        if (!PlayerPrefs.HasKey("indexPlayer"))
        {
            PlayerPrefs.SetInt("indexPlayer", -1);
        }
        // On first run this is -1. Index 0 is then highlighted, but indexPlayer stays -1 until
        // SelectChar is called.
        currentIndex = PlayerPrefs.GetInt("indexPlayer");
        if (currentIndex == -1)
        {
            currentIndex = 0;
            currentSelectedButton = charButtons[currentIndex];
            charButtons[currentIndex].SwitchOn();
        }
        else
        {
            // The saved button is not switched on here. CharButton's Start does that by comparing
            // its index with currentIndex.
            currentSelectedButton = charButtons[currentIndex];
        }
        // Flags are seeded only when absent, so earlier purchases survive restarts.
        if (!PlayerPrefs.HasKey("0"))
        {
            PlayerPrefs.SetInt("0",1);
        }
        if (!PlayerPrefs.HasKey("1"))
        {
            PlayerPrefs.SetInt("1", 0);
        }
        if (!PlayerPrefs.HasKey("2"))
        {
            PlayerPrefs.SetInt("2", 0);
        }
        if (!PlayerPrefs.HasKey("3"))
        {
            PlayerPrefs.SetInt("3", 0);
        }
        if (!PlayerPrefs.HasKey("4"))
        {
            PlayerPrefs.SetInt("4", 0);
        }
        if (!PlayerPrefs.HasKey("5"))
        {
            PlayerPrefs.SetInt("5", 0);
        }
        if (!PlayerPrefs.HasKey("6"))
        {
            PlayerPrefs.SetInt("6", 0);
        }
        if (!PlayerPrefs.HasKey("7"))
        {
            PlayerPrefs.SetInt("7", 0);
        }
        if (!PlayerPrefs.HasKey("8"))
        {
            PlayerPrefs.SetInt("8", 0);
        }
        if (!PlayerPrefs.HasKey("9"))
        {
            PlayerPrefs.SetInt("9", 0);
        }
        if (!PlayerPrefs.HasKey("10"))
        {
            PlayerPrefs.SetInt("10", 0);
        }
        if (!PlayerPrefs.HasKey("11"))
        {
            PlayerPrefs.SetInt("11", 0);
        }
        if (!PlayerPrefs.HasKey("12"))
        {
            PlayerPrefs.SetInt("12", 0);
        }
        if (!PlayerPrefs.HasKey("13"))
        {
            PlayerPrefs.SetInt("13", 0);
        }
        if (!PlayerPrefs.HasKey("14"))
        {
            PlayerPrefs.SetInt("14", 0);
        }
        if (!PlayerPrefs.HasKey("15"))
        {
            PlayerPrefs.SetInt("15", 0);
        }
        if (!PlayerPrefs.HasKey("16"))
        {
            PlayerPrefs.SetInt("16", 0);
        }
        if (!PlayerPrefs.HasKey("17"))
        {
            PlayerPrefs.SetInt("17", 0);
        }
        if (!PlayerPrefs.HasKey("18"))
        {
            PlayerPrefs.SetInt("18", 0);
        }
        if (!PlayerPrefs.HasKey("19"))
        {
            PlayerPrefs.SetInt("19", 0);
        }
        if (!PlayerPrefs.HasKey("20"))
        {
            PlayerPrefs.SetInt("20", 0);
        }
        if (!PlayerPrefs.HasKey("21"))
        {
            PlayerPrefs.SetInt("21", 0);
        }

        PlayerPrefs.Save();
        // Assumes charButtons has at least as many entries as icons.
        for (int i=0; i < icons.Length; i++)
        {
            charButtons[i].charIcon.sprite = icons[i];
        }
    }
    private void Update()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            // In a development build only, wipes every saved key, including unlocks and selection.
            PlayerPrefs.DeleteAll();

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MenuControler.instance.HideSelectCharPanel();
        }
    }
    private void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    /// <summary>
    /// Dims the old button, highlights the new one and saves the index. The index must be within
    /// charButtons.
    /// </summary>
    public void SelectChar(int indexOfChar)
    {
        if (currentSelectedButton != null)
        {
            currentSelectedButton.SwitchOff();
        }
        currentIndex = indexOfChar;
        currentSelectedButton = charButtons[currentIndex];
        currentSelectedButton.SwitchOn();
        PlayerPrefs.SetInt("indexPlayer", currentIndex);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Only changes currentIndex: there is no highlight and no save, and a locked index is just
    /// logged.
    /// </summary>
    public void SelectButtonClick(int i)
    {
        if (HasUnlock(i))
        {
            currentIndex = i;
        }
        else
        {
            Debug.Log("Chua unlock");
        }
    }
    public void Play()
    {
        // Stored under a different key from indexPlayer, which holds the shop selection.
        PlayerPrefs.SetInt("currentId", currentIndex);
        PlayerPrefs.Save();
        SoundManager.Instance.MakeUnlockSound();
        Application.LoadLevel(1);
    }
    void SetSprite()
    {
        // Shows the icon for currentIndex on the preview image.
        sprite.sprite = icons[currentIndex];
    }
    void SetUnlockBtn()
    {
    }

    public bool HasUnlock(int index)
    {
        // Any stored value other than 1 counts as locked, including a missing key, which reads as
        // 0.
        if (PlayerPrefs.GetInt(index + "") == 1)
        {
            return true;
        }
        return false;
    }

    public int GetCharPrice(int indexOfChar)
    {
        // Indices outside 0 to 21 fall through to a price of 20.
        switch (indexOfChar)
        {
            case 0:
                return 0;
            case 1:
                return 1500;
            case 2:
                return 1500;
            case 3:
                return 1500;
            case 4:
                return 3000;
            case 5:
                return 3000;
            case 6:
                return 3000;
            case 7:
                return 1500;
            case 8:
                return 1500;
            case 9:
                return 1500;
            case 10:
                return 5000;
            case 11:
                return 5000;
            case 12:
                return 10000;
            case 13:
                return 10000;
            case 14:
                return 15000;
            case 15:
                return 15000;
            case 16:
                return 15000;
            case 17:
                return 20000;
            case 18:
                return 20000;
            case 19:
                return 20000;
            case 20:
                return 30000;
            case 21:
                return 5000;
        }
        //end switch
        return 20;
    }
    public bool CanUnlock(int indexOfChar)
    {
        int price = GetCharPrice(indexOfChar);
        int currentCoins = DataScript.Instance.GetCoin();
        // Equal is enough: 1500 coins can buy a 1500 character and leave 0.
        if (price <= currentCoins)
        {
            return true;
        }
        return false;
    }

    public void UnlockChar(int index)
    {
        currentIndex = index;
        // Writes and saves the flag, then SelectChar highlights the button and saves it as the
        // selected character.
        PlayerPrefs.SetInt(index + "", 1);
        PlayerPrefs.Save();
        SelectChar(currentIndex);
    }
    public void UnlockAllChar()
    {
        // Each UnlockChar call also selects, so after the loop the last index is the saved
        // selection.
        for (int i = 0; i < icons.Length; i++)
        {
            UnlockChar(i);
            charButtons[i].UnlockAll();
        }
    }
    public void ShowAlertPanel()
    {
        // Shows this controller's own alert panel. CharButton uses MenuControler's panel instead.
        alertPanel.SetActive(true);
    }
}
