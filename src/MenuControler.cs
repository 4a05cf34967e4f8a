/*
 * Switches the main menu's panels and keeps every coin label in step with DataScript each frame.
 * The canExit flag blocks the Escape-driven exit dialog while a full-screen panel such as
 * settings, the shop or character select is open. Each Open/Show method that sets it false has a
 * matching Close/Hide that sets it back to true, so the two must stay paired.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuControler : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so that other scripts, such as TutorialButton, can reach the menu.
    /// </summary>
    public static MenuControler instance;
    public GameObject selectCharPanel;
    public GameObject mainPanel;
    public GameObject exitPanel;
    public GameObject shopPanel;
    public GameObject buyCoinPanel;
    public GameObject settingPanel;
    public GameObject alertErrPanel;
    public GameObject freeCoinPanel;
    public GameObject howToPlay;

    public GameObject buyCoinErr;

    /// <summary>
    /// Tracks whether the exit dialog is up, so Escape toggles it instead of reopening it.
    /// </summary>
    private bool isExitPanelAppear;

    public Text[] coinTxts;

    public bool canExit = true;

    // Use this for initialization
    void Awake()
    {
        instance = this;

        // The "howtoplay" flag is 0 until TutorialButton sets it to 1. Seeding it here makes the
        // help panel show on a first launch.
        if (PlayerPrefs.HasKey("howtoplay") == false)
        {
            PlayerPrefs.SetInt("howtoplay", 0);
            PlayerPrefs.Save();
        }
        bool isPlayed = PlayerPrefs.GetInt("howtoplay") != 0;

        if (isPlayed == true)
        {
            howToPlay.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Escape opens the exit dialog when it is hidden and closes it when it is shown. Once
        // canExit is false, even an open dialog cannot be closed with Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && canExit == true)
        {
            if (isExitPanelAppear == false)
            {
                if (canExit == true)
                {
                    SoundManager.Instance.MakeClickSound();
                    exitPanel.SetActive(true);
                    isExitPanelAppear = true;
                }
            }
            else
            {
                exitPanel.SetActive(false);
                isExitPanelAppear = false;
                SoundManager.Instance.MakeClickSound();
            }
        }

        // Rewritten every frame, so a purchase or reward made anywhere shows up without an
        // explicit refresh.
        foreach (Text textCoin in coinTxts)
        {
            textCoin.text = DataScript.Instance.GetCoin() + "";
        }

    }

    public void OpenSetting()
    {
        settingPanel.SetActive(true);
        mainPanel.SetActive(false);
        SoundManager.Instance.MakeSwitchSound();
        canExit = false;
    }

    public void CloseSetting()
    {
        mainPanel.SetActive(true);
        settingPanel.SetActive(false);
        SoundManager.Instance.MakeSwitchSound();
        canExit = true;
    }

    public void OpenShop()
    {
        shopPanel.SetActive(true);
        mainPanel.SetActive(false);
        canExit = false;
        SoundManager.Instance.MakeClickSound();
    }
    public void CloseShop()
    {
        shopPanel.SetActive(false);
        mainPanel.SetActive(true);
        canExit = true;
        SoundManager.Instance.MakeClickSound();
    }

    /// <summary>
    /// Returns to the shop and not to the main panel, because the buy-coin panel is opened from the
    /// shop.
    /// </summary>
    public void CloseBuyCoinPanel()
    {
        SoundManager.Instance.MakeClickSound();
        buyCoinPanel.SetActive(false);
        shopPanel.SetActive(true);
    }
    public void OpenBuyCoinPanel()
    {
        SoundManager.Instance.MakeClickSound();
        shopPanel.SetActive(false);
        buyCoinPanel.SetActive(true);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Resets isExitPanelAppear as well, so the next Escape opens the dialog again instead of
    /// trying to close it.
    /// </summary>
    public void CancelQuit()
    {
        exitPanel.SetActive(false);
        isExitPanelAppear = false;
        SoundManager.Instance.MakeClickSound();
    }

    public void ShowSelectCharPanel()
    {
        // Unlike most panel methods here, this plays no sound.
        selectCharPanel.SetActive(true);
        canExit = false;
    }
    public void HideSelectCharPanel()
    {
        selectCharPanel.SetActive(false);
        canExit = true;
    }

    public void ShowAlertPanel()
    {
        alertErrPanel.SetActive(true);
    }

    public void HideAlertPanel()
    {
        SoundManager.Instance.MakeClickSound();
        alertErrPanel.SetActive(false);
    }

    public void ShowFreeCoinPanel()
    {
        SoundManager.Instance.MakeClickSound();
        freeCoinPanel.SetActive(true);
    }

    public void HideFreeCoinPanel()
    {
        SoundManager.Instance.MakeClickSound();
        freeCoinPanel.SetActive(false);
    }

    public void HideHowToPlay()
    {
        howToPlay.SetActive(false);
    }

    public void ShowBuyCoinErr()
    {
        buyCoinErr.SetActive(true);
    }

    public void HideBuyCoinErr()
    {
        buyCoinErr.SetActive(false);
    }

    public void Rate()
    {
        SoundManager.Instance.MakeClickSound();
        string link = "https://play.google.com/store/apps/details?id=" + AdmobManager.Instance.appPackage;
        Application.OpenURL(link);
    }
}
