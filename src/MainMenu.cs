/*
 * Drives the main menu scene: it shows a login or invite button according to FacebookManager's
 * login flag, keeps a coin balance on screen, routes button clicks by name, opens fixed social
 * pages and lets the player spend coins on ten unlockable items. Coins live in the score field,
 * which Start loads once from the PlayerPrefs key "Score" and each purchase writes back. Each item
 * has a slot index from 0 to 9 that ties together its case in BuyGormint, its flag key "c0" to
 * "c9", its isAlreadyBought entry and its button, label and tick in the UI lists. A purchase saves
 * the flag, ReadFromPref reloads all flags, UpdateGormintData redraws the slots, and a coroutine
 * hides the result popup two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Starts at a value no non-negative score can equal, so the first Update always writes the
    /// balance text. After that it holds the last value shown, so the label is only rebuilt when
    /// score changes.
    /// </summary>
    private int oldScore = -1;
    /// <summary>
    /// Coin balance in memory. Start loads it from PlayerPrefs "Score", which gives 0 if the key is
    /// missing, and only BuyGormint lowers it, saving it back each time.
    /// </summary>
    private int score;

    public Button loginBtn;
    public Button inviteBtn;


    /// <summary>
    /// Only one of these two texts is shown per purchase attempt, inside notificationPanel. Both
    /// are hidden together when the popup closes.
    /// </summary>
    public Text success;
    public Text failed;
    public GameObject notificationPanel;

    /// <summary>
    /// Purchase flags by slot: 0 means not bought and 1 means bought. ReadFromPref assigns by index
    /// and never adds entries, so this list, like buyGormintBtn, buyGormintText and tick, must hold
    /// at least ten elements set in the Inspector, or indexing 0 to 9 throws.
    /// </summary>
    public List<int> isAlreadyBought = new List<int>();
    public List<Button> buyGormintBtn = new List<Button>();
    public List<Text> buyGormintText = new List<Text>();

    public List<Image> tick = new List<Image>();
    public GameObject buyGormintScreen;

    public Text currentBalance;
    public GameObject CTU;

    void Start()
    {
        GoogleAdmobManager.Instance.ReuestAD(GoogleCallType.REQUESTBANNER);
        GoogleAdmobManager.Instance.ReuestAD(GoogleCallType.REQUESTINTERS);
        
        score = PlayerPrefs.GetInt("Score");

        // Start picks one of the two buttons for each login state. Update repeats only the
        // logged-in branch, so a login that finishes while the menu is open swaps the buttons
        // within a frame.
        if (FacebookManager.instance.isLoggedIn)
        {
            loginBtn.gameObject.SetActive(false);
            inviteBtn.gameObject.SetActive(true);
        }
        else
        {
            loginBtn.gameObject.SetActive(true);
            inviteBtn.gameObject.SetActive(false);
        }

        // The order matters here: ReadFromPref must fill isAlreadyBought before UpdateGormintData
        // reads it to set up the slots.
        ReadFromPref();
        UpdateGormintData();
        SoundManager.instance.PlaySound(0);
    }

    void Update()
    {
        if (FacebookManager.instance.isLoggedIn)
        {
            loginBtn.gameObject.SetActive(false);
            inviteBtn.gameObject.SetActive(true);
        }

        // Example: with 750 coins, buying UK drops score to 250. That differs from oldScore, which
        // is 750, so the text becomes "Balance : 250 COINS" and oldScore becomes 250.
        if(oldScore != score)
        {
            currentBalance.text = "Balance : " + score.ToString() + " COINS";
            oldScore = score;
        }
    }

    /// <summary>
    /// Dispatches menu actions by name. "Debug" and any name matching no case leave everything
    /// unchanged, and matching is exact and case-sensitive.
    /// </summary>
    public void UpdateButtonClick(string btnName)
    {
        switch (btnName)
        {
            case "Play":
                // Loads the scene at build index 2 in the build settings, which replaces this menu
                // scene.
                SceneManager.LoadScene(2);
                break;

            case "Buy":
                buyGormintScreen.SetActive(true);
                break;

            case "Login":
                FacebookManager.instance.LoginToFb();
                break;

            case "Invite":
                FacebookManager.instance.InviteFriends();
                break;


            case "Debug":
                break;

            // Closes the popup by hand. It hides the same three objects that WaitAndHidePopUp
            // hides after its delay.
            case "PopUpHide":

                notificationPanel.SetActive(false);
                failed.gameObject.SetActive(false);
                success.gameObject.SetActive(false);
                break;

            case "Back":
                buyGormintScreen.SetActive(false);
                break;

            case "CTU":
                CTU.SetActive(true);
                break;

            case "BackCTU":
                CTU.SetActive(false);
                break;
                
        }
    }

    /// <summary>
    /// Every case follows one pattern. If score covers the price, it shows the success text,
    /// subtracts the price, saves score, sets that slot's flag key to 1, then reloads the flags and
    /// refreshes the slots. Otherwise it only shows the failed text. Example: with 750 coins, "UK"
    /// (500) leaves 250 and sets c1, and a following "JAPAN" (1000) fails and leaves score and c2
    /// unchanged.
    /// </summary>
    public void BuyGormint(string gormintName)
    {
        switch (gormintName)
        {
            case "USA":
                int usaPrice = 100;
                // A balance equal to the price is enough: with exactly 100 coins the purchase
                // succeeds and the balance becomes 0. Because of this check, score is never pushed
                // below zero here.
                if (score >= usaPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - usaPrice;
                    // Unity keeps PlayerPrefs changes in memory until they are written to disk,
                    // which happens when the application quits or when PlayerPrefs.Save is called.
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c0", 1);
                    // Reads the flag just written back into isAlreadyBought, so UpdateGormintData
                    // disables this slot's button and shows its tick at once.
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "UK":
                int ukPrice = 500;
                if (score >= ukPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - ukPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c1", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "JAPAN":
                int japanPrice = 1000;
                if (score >= japanPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - japanPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c2", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "CHAINA":
                int chinaPrice = 5000;
                if (score >= chinaPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - chinaPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c3", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "RUSSIA":
                int russiaPrice = 10000;
                if (score >= russiaPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - russiaPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c4", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "GERMANY":
                int germanyPrice = 50000;
                if (score >= germanyPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - germanyPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c5", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "FRANCE":
                int francePrice = 100000;
                if (score >= francePrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - francePrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c6", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "CANADA":
                int canadaPrice = 1000000;
                if (score >= canadaPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - canadaPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c7", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "PAK":
                int pakPrice = 10000000;
                if (score >= pakPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - pakPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c8", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;

            case "INDIA":
                int indiaPrice = 10000000;
                if (score >= indiaPrice)
                {
                    notificationPanel.SetActive(true);
                    success.gameObject.SetActive(true);
                    score = score - indiaPrice;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.SetInt("c9", 1);
                    ReadFromPref();
                    UpdateGormintData();
                }
                else
                {
                    notificationPanel.SetActive(true);
                    failed.gameObject.SetActive(true);
                }
                break;
        }

        // Runs after every call, whether the purchase succeeded, failed or matched no case. Each
        // call starts its own coroutine, so each one hides the popup two seconds after its own
        // click.
        StartCoroutine(WaitAndHidePopUp());
    }

    IEnumerator WaitAndHidePopUp()
    {
        // WaitForSeconds counts scaled time. The delay stretches if Time.timeScale is lowered and
        // does not finish while it is 0.
        yield return new WaitForSeconds(2);

        notificationPanel.SetActive(false);
        failed.gameObject.SetActive(false);
        success.gameObject.SetActive(false);
    }

    private void WritePurchaseInPrefs()
    {

    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so a slot that was never bought reads as 0. Keys c0 to
    /// c9 fill indexes 0 to 9 in the same order as the cases in BuyGormint.
    /// </summary>
    private void ReadFromPref()
    {
        isAlreadyBought[0] = PlayerPrefs.GetInt("c0");
        isAlreadyBought[1] = PlayerPrefs.GetInt("c1");
        isAlreadyBought[2] = PlayerPrefs.GetInt("c2");
        isAlreadyBought[3] = PlayerPrefs.GetInt("c3");
        isAlreadyBought[4] = PlayerPrefs.GetInt("c4");
        isAlreadyBought[5] = PlayerPrefs.GetInt("c5");
        isAlreadyBought[6] = PlayerPrefs.GetInt("c6");
        isAlreadyBought[7] = PlayerPrefs.GetInt("c7");
        isAlreadyBought[8] = PlayerPrefs.GetInt("c8");
        isAlreadyBought[9] = PlayerPrefs.GetInt("c9");
    }

    /// <summary>
    /// Any flag other than 0 counts as bought. An unbought slot only has its button enabled, while
    /// a bought slot has its button disabled, its label replaced by the item name and its tick
    /// shown. Labels and ticks are only set here and never reset, so flags are expected to go from
    /// 0 to 1 only.
    /// </summary>
    private void UpdateGormintData()
    {
        if (isAlreadyBought[0] == 0)
        {
            buyGormintBtn[0].interactable = true;
        }

        else
        {
            buyGormintBtn[0].interactable = false;
            buyGormintText[0].text = "USA";
            tick[0].gameObject.SetActive(true);
        }

        if (isAlreadyBought[1] == 0)
        {
            buyGormintBtn[1].interactable = true;
        }

        else
        {
            buyGormintBtn[1].interactable = false;
            buyGormintText[1].text = "UK";
            tick[1].gameObject.SetActive(true);
        }

        if (isAlreadyBought[2] == 0)
        {
            buyGormintBtn[2].interactable = true;
        }

        else
        {
            buyGormintBtn[2].interactable = false;
            buyGormintText[2].text = "JAPAN";
            tick[2].gameObject.SetActive(true);
        }

        if (isAlreadyBought[3] == 0)
        {
            buyGormintBtn[3].interactable = true;
        }

        else
        {
            buyGormintBtn[3].interactable = false;
            buyGormintText[3].text = "CHAINA";
            tick[3].gameObject.SetActive(true);
        }

        if (isAlreadyBought[4] == 0)
        {
            buyGormintBtn[4].interactable = true;
        }

        else
        {
            buyGormintBtn[4].interactable = false;
            buyGormintText[4].text = "RUSSIA";
            tick[4].gameObject.SetActive(true);
        }

        if (isAlreadyBought[5] == 0)
        {
            buyGormintBtn[5].interactable = true;
        }

        else
        {
            buyGormintBtn[5].interactable = false;
            buyGormintText[5].text = "GERMANY";
            tick[5].gameObject.SetActive(true);
        }

        if (isAlreadyBought[6] == 0)
        {
            buyGormintBtn[6].interactable = true;
        }

        else
        {
            buyGormintBtn[6].interactable = false;
            buyGormintText[6].text = "FRANCE";
            tick[6].gameObject.SetActive(true);
        }

        if (isAlreadyBought[7] == 0)
        {
            buyGormintBtn[7].interactable = true;
        }

        else
        {
            buyGormintBtn[7].interactable = false;
            buyGormintText[7].text = "CANADA";
            tick[7].gameObject.SetActive(true);
        }

        if (isAlreadyBought[8] == 0)
        {
            buyGormintBtn[8].interactable = true;
        }

        else
        {
            buyGormintBtn[8].interactable = false;
            buyGormintText[8].text = "PAK";
            tick[8].gameObject.SetActive(true);
        }

        if (isAlreadyBought[9] == 0)
        {
            buyGormintBtn[9].interactable = true;
        }

        else
        {
            buyGormintBtn[9].interactable = false;
            buyGormintText[9].text = "INDIA";
            tick[9].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens one of four fixed social pages by short code through Application.OpenURL. Any other
    /// code opens nothing.
    /// </summary>
    public void GoToURL(string siteName)
    {
        switch(siteName)
        {
            case "YT":
                Application.OpenURL("https://www.youtube.com/channel/examplestudio");
                break;
            case "FB":
                Application.OpenURL("https://www.facebook.com/examplestudio");
                break;
            case "TW":
                Application.OpenURL("https://twitter.com/examplestudio");
                break;
            case "INSTA":
                Application.OpenURL("https://www.instagram.com/examplestudio/");
                break;
        }
    }
}
