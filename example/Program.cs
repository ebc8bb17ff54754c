// Plays the Unity editor's part for the main menu: builds the scene's objects, fills the
// inspector fields, calls the engine messages and turns typed lines into button clicks.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Index i here is the same index used for isAlreadyBought, buyGormintBtn, buyGormintText and
    /// tick, so Frame prints the i-th entry of each list under this name.
    /// </summary>
    static readonly string[] items = { "USA", "UK", "JAPAN", "CHAINA", "RUSSIA", "GERMANY", "FRANCE", "CANADA", "PAK", "INDIA" };

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Each input line is one OnClick, "MethodName argument" (for example "BuyGormint USA"), or
    /// "wait N" to let N seconds pass. A frame runs after the start and after each line.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        // The sound manager gets its source and a single clip at index 0, then receives Awake
        // before the menu exists, so its static instance is set before the menu's Start runs.
        var soundManager = new SoundManager { audioSource = new AudioSource() };
        soundManager.clips.Add(new AudioClip { name = "blank placeholder" });
        Message(soundManager, "Awake");

        // Each field the editor would fill gets a fresh object here, and every GameObject starts
        // active, as the stub defines.
        var menu = new MainMenu
        {
            loginBtn = new Button(),
            inviteBtn = new Button(),
            success = new Text(),
            failed = new Text(),
            notificationPanel = new GameObject(),
            buyGormintScreen = new GameObject(),
            currentBalance = new Text(),
            CTU = new GameObject(),
        };
        // Each list gets one entry per item, all starting at 0, labelled BUY and with the tick
        // hidden.
        for (int i = 0; i < items.Length; i++)
        {
            menu.isAlreadyBought.Add(0);
            menu.buyGormintBtn.Add(new Button());
            menu.buyGormintText.Add(new Text { text = "BUY" });
            menu.tick.Add(new Image());
            menu.tick[i].gameObject.SetActive(false);
        }
        // These five are hidden before Start, so only what Start or a click turns on is shown.
        foreach (var hidden in new[] { menu.notificationPanel, menu.success.gameObject, menu.failed.gameObject, menu.buyGormintScreen, menu.CTU })
            hidden.SetActive(false);

        Message(menu, "Start");
        Frame(menu, soundManager, "start", output);

        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Splits into at most two trimmed parts, the method name and the rest: "BuyGormint
            // USA " gives ["BuyGormint", "USA"], and a blank line gives no parts and is skipped.
            var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0)
                continue;
            // Only "wait" with a number moves the clock, parsed in invariant culture so "wait 1.5"
            // reads the same everywhere; anything else falls through to the method lookup.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Time.time += seconds;
            else if (typeof(MainMenu).GetMethod(words[0], new[] { typeof(string) }) is MethodInfo onClick)
                onClick.Invoke(menu, new object[] { words.Length == 2 ? words[1] : "" });
            else
            {
                // An unmatched line runs no frame, so it adds no block of its own.
                output.WriteLine("no such OnClick: " + line);
                continue;
            }
            Frame(menu, soundManager, line, output);
        }
    }

    /// <summary>Calls a private engine message such as Start or Update by name, as Unity does.</summary>
    static void Message(object target, string name)
    {
        // The message must exist as a non-public instance method; otherwise GetMethod returns null
        // and the call throws.
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
    }

    static void Frame(MainMenu menu, SoundManager soundManager, string after, TextWriter output)
    {
        // Update runs first, then every coroutine whose wait has ended, and only then is the state
        // printed.
        Message(menu, "Update");
        menu.RunDueCoroutines();

        output.WriteLine("== " + after);
        output.WriteLine(menu.currentBalance.text);
        output.WriteLine("login " + Shown(menu.loginBtn.gameObject) + ", invite " + Shown(menu.inviteBtn.gameObject));
        output.WriteLine("shop: " + Shown(menu.buyGormintScreen) + ", CTU: " + Shown(menu.CTU) + ", popup: " + Shown(menu.notificationPanel)
            + " (success " + Shown(menu.success.gameObject) + ", failed " + Shown(menu.failed.gameObject) + ")");
        for (int i = 0; i < items.Length; i++)
            output.WriteLine("  " + items[i] + ": " + (menu.buyGormintBtn[i].interactable ? "for sale" : "owned") + ", label " + menu.buyGormintText[i].text + ", tick " + Shown(menu.tick[i].gameObject));
        // -1 means LoadScene was never called.
        output.WriteLine("scene asked for: " + (SceneManager.loadedScene < 0 ? "none" : SceneManager.loadedScene.ToString()));
        output.WriteLine("URL opened: " + (Application.openedURL ?? "none"));
        // Requests pile up over the whole run, so each frame lists every ad asked for so far.
        output.WriteLine("ads requested: " + string.Join(", ", GoogleAdmobManager.Instance.requests));
        output.WriteLine("sound played: " + (soundManager.audioSource.playedClip?.name ?? "none"));
        output.WriteLine("invites asked for: " + FacebookManager.instance.invitesAsked);
    }

    static string Shown(GameObject gameObject)
    {
        return gameObject.activeSelf ? "shown" : "hidden";
    }
}
