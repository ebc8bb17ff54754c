/*
 * Checks the main menu end to end by feeding Program.Run a script of click and wait lines and
 * searching the printed blocks for the expected state. The constructor points PlayerPrefs at a
 * fresh temp file and swaps in new service objects before each test, and Dispose removes the file.
 * Frames splits the output into one block per frame, and Shows strips a block's label so the state
 * of two frames can be compared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins hold static state: each test gets its own prefs file and fresh services.
public class MainMenuTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, so PlayerPrefs reads no keys and GetInt returns 0
    /// until a test writes the file.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public MainMenuTests()
    {
        PlayerPrefs.path = prefs;
        FacebookManager.instance = new FacebookManager();
        GoogleAdmobManager.Instance = new GoogleAdmobManager();
        Application.openedURL = null;
        SceneManager.loadedScene = -1;
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    /// <summary>Runs the start with these lines; what it printed after each frame, the start first.</summary>
    static string[] Frames(string input)
    {
        var output = new StringWriter();
        Program.Run(new StringReader(input), output);
        // Splitting on the marker puts the start frame at index 0 and the frame after the n-th
        // accepted line at index n; a rejected line's message lands at the end of the block before
        // it.
        return output.ToString().Split("== ", StringSplitOptions.RemoveEmptyEntries);
    }

    static string Shows(string frame)
    {
        // Keeps everything from the first newline on, dropping the command label so frames reached
        // by different lines compare equal when their state matches.
        return frame.Substring(frame.IndexOf('\n'));
    }

    [Fact]
    public void OpeningShowsSavedBalanceOwnedItemsAndTheButtonForTheLoginState()
    {
        var fresh = Frames("")[0];
        Assert.Contains("Balance : 0 COINS", fresh);
        Assert.Contains("login shown, invite hidden", fresh);
        Assert.Contains("ads requested: REQUESTBANNER, REQUESTINTERS", fresh);
        Assert.Contains("sound played: blank placeholder", fresh);

        // The second run reads the same prefs path, so Start sees these values; c3 is index 3,
        // CHAINA in the item list.
        File.WriteAllText(prefs, "Score=40\nc3=1\n");
        FacebookManager.instance.isLoggedIn = true;
        var saved = Frames("")[0];
        Assert.Contains("Balance : 40 COINS", saved);
        Assert.Contains("login hidden, invite shown", saved);
        Assert.Contains("CHAINA: owned, label CHAINA, tick shown", saved);
        Assert.Contains("USA: for sale, label BUY, tick hidden", saved);
    }

    [Fact]
    public void LoggingInShowsInviteFromTheNextFrameAndInviteAsksForOne()
    {
        // Frame 1 follows the login click and frame 2 the invite click, so the count is 0 after
        // the first line and 1 after the second.
        var frames = Frames("UpdateButtonClick Login\nUpdateButtonClick Invite\n");
        Assert.Contains("login hidden, invite shown", frames[1]);
        Assert.Contains("invites asked for: 0", frames[1]);
        Assert.Contains("invites asked for: 1", frames[2]);
    }

    [Fact]
    public void NavigationButtonsShowAndHideTheirScreensAndPlayAsksForScene2()
    {
        // With no saved coins, buying USA fails in frame 5; Debug and Nothing leave frames 7 and 8
        // the same as frame 6, and only Play asks for scene 2.
        var frames = Frames("UpdateButtonClick Buy\nUpdateButtonClick Back\nUpdateButtonClick CTU\nUpdateButtonClick BackCTU\n"
            + "BuyGormint USA\nUpdateButtonClick PopUpHide\nUpdateButtonClick Debug\nUpdateButtonClick Nothing\nUpdateButtonClick Play\n");
        Assert.Contains("shop: shown, CTU: hidden", frames[1]);
        Assert.Contains("shop: hidden, CTU: hidden", frames[2]);
        Assert.Contains("shop: hidden, CTU: shown", frames[3]);
        Assert.Contains("shop: hidden, CTU: hidden", frames[4]);
        Assert.Contains("popup: shown (success hidden, failed shown)", frames[5]);
        Assert.Contains("popup: hidden (success hidden, failed hidden)", frames[6]);
        Assert.Equal(Shows(frames[6]), Shows(frames[7]));
        Assert.Equal(Shows(frames[6]), Shows(frames[8]));
        Assert.Contains("scene asked for: none", frames[8]);
        Assert.Contains("scene asked for: 2", frames[9]);
    }

    [Fact]
    public void BuyingSpendsAndSavesCoinsTooFewShowFailedAndThePopupHidesAfterTwoSeconds()
    {
        File.WriteAllText(prefs, "Score=250\n");
        // From 250 coins USA leaves 150, so it cost 100. The popup is still shown after one second
        // and hidden after two, once the coroutine's wait is due; UK and GERMANY then fail at 150,
        // and the file keeps only the score and USA's c0 flag.
        var frames = Frames("BuyGormint USA\nwait 1\nwait 1\nBuyGormint UK\nUpdateButtonClick PopUpHide\nBuyGormint GERMANY\n");
        Assert.Contains("Balance : 150 COINS", frames[1]);
        Assert.Contains("popup: shown (success shown, failed hidden)", frames[1]);
        Assert.Contains("USA: owned, label USA, tick shown", frames[1]);
        Assert.Contains("popup: shown", frames[2]);
        Assert.Contains("popup: hidden", frames[3]);
        Assert.Contains("popup: shown (success hidden, failed shown)", frames[4]);
        Assert.Contains("Balance : 150 COINS", frames[4]);
        Assert.Contains("UK: for sale, label BUY, tick hidden", frames[4]);
        Assert.Contains("popup: shown (success hidden, failed shown)", frames[6]);
        Assert.Equal(new[] { "Score=150", "c0=1" }, File.ReadAllLines(prefs));

        // A fresh run over the same file starts from what was saved.
        var next = Frames("")[0];
        Assert.Contains("Balance : 150 COINS", next);
        Assert.Contains("USA: owned, label USA, tick shown", next);
    }

    [Fact]
    public void SocialLinksOpenTheirFourPagesAndOtherKeysNothing()
    {
        // openedURL keeps its last value, so each frame shows the page opened by its own line, and
        // Other opens nothing.
        var frames = Frames("GoToURL Other\nGoToURL YT\nGoToURL FB\nGoToURL TW\nGoToURL INSTA\n");
        Assert.Contains("URL opened: none", frames[1]);
        Assert.Contains("URL opened: https://www.youtube.com/channel/examplestudio", frames[2]);
        Assert.Contains("URL opened: https://www.facebook.com/examplestudio", frames[3]);
        Assert.Contains("URL opened: https://twitter.com/examplestudio", frames[4]);
        Assert.Contains("URL opened: https://www.instagram.com/examplestudio/", frames[5]);
    }
}
