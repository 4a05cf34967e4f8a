/*
 * Shop button for one character. On start it hides the lock or shows the price, and dims itself
 * unless it is the current choice. A click selects an unlocked character, buys a locked one when
 * coins suffice, or shows an alert. Start reads CharSelectionControler.instance, which that
 * controller assigns in its own Start, so that Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharButton : MonoBehaviour {
    public int indexOfChar;
    public Image backgroundImg;
    public Image charIcon;
    public Color highlightColor;
    public Color normalColor;
    public Text priceInfo;
    public GameObject lockBtn;
    void Start()
    {
        if (CharSelectionControler.instance.HasUnlock(indexOfChar))
        {
            lockBtn.SetActive(false);
        }
        else
        {
            priceInfo.text = CharSelectionControler.instance.GetCharPrice(indexOfChar) + "";
        }
        int currentId = CharSelectionControler.instance.currentIndex;
        if ( currentId == indexOfChar)
        {
            SwitchOn();
        }
        else
        {

            SwitchOff();
        }
    }

    public void SwitchOff()
   {
        Color c = backgroundImg.color;
        // Selection is shown by alpha only: 0.45 dims the button and 1 shows it fully.
        c.a = 0.45f;
        backgroundImg.color = c;
    }

    public void SwitchOn()
    {
        Color c = backgroundImg.color;
        c.a = 1;
        backgroundImg.color = c;
    }


    public void Click()
    {
        if (CharSelectionControler.instance.HasUnlock(indexOfChar))
            {
            CharSelectionControler.instance.SelectChar(indexOfChar);
            SoundManager.Instance.MakeClickSound();
        }  
        else
        {
            if(CharSelectionControler.instance.CanUnlock(indexOfChar)){
                SwitchOn();
                // UnlockChar also selects this character, which dims the previously selected
                // button and saves the choice.
                CharSelectionControler.instance.UnlockChar(indexOfChar);
                lockBtn.SetActive(false);
                SoundManager.Instance.MakeUnlockSound();
                // The price is removed by adding its negative, e.g. 3000 coins and a 1500 price
                // leave 1500.
                DataScript.Instance.AddCoin(-CharSelectionControler.instance.GetCharPrice(indexOfChar));
            }
            else
            {
                MenuControler.instance.ShowAlertPanel();
                SoundManager.Instance.MakeClickSound();

            }
        }     
    }
    public void UnlockAll()
    {
        lockBtn.SetActive(false);
    }
    
}
