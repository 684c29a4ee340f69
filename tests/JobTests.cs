/*
 * Tests each script job on its own, using the same shared statics as the host: GameObject.live,
 * GameOptions.changeModeAction, Time.deltaTime and the UI culture. Parallel runs are disabled so
 * no test sees another's objects. The constructor clears those statics before every test and makes
 * a GameOptions first. BuildInventory builds the inventory objects for a given mode and sends
 * their startup messages. Look sets the camera pitch and sends one Update round, and the asserts
 * read positions, parents and flags after each step.
 */
using System.Globalization;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.EGO;
using EGO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each building only its job's objects and sending what the host sends.
public class JobTests
{
    /// <summary>
    /// BuildInventory fills these; tests that skip it leave them null, except cameraManager, which
    /// the fade test sets itself.
    /// </summary>
    private GameOptions options;
    private CameraManager cameraManager;
    private Camera uiCamera;
    private GameObject ui, inventory, button;
    private TrackGUI bar;

    public JobTests()
    {
        // xUnit makes a new instance per test, so this runs before each one; without it, objects
        // and event handlers from an earlier test would still get messages and mode changes.
        GameObject.live.Clear();
        GameOptions.changeModeAction = null;
        // deltaTime is 0.25, so four Updates add up to exactly 1 second.
        Time.deltaTime = 0.25f;
        options = new GameObject("GameOptions").AddComponent<GameOptions>();
    }

    /// <summary>
    /// Needs a non-null parent, since parent.transform is read directly.
    /// </summary>
    private static GameObject Make(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    private static void Send(params string[] messages)
    {
        foreach (string message in messages)
        {
            // The snapshot keeps objects created during a message from changing the list being
            // looped over, which a List would reject with an exception.
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                gameObject.SendMessage(message);
            }
        }
    }

    private void BuildInventory(GameOptions.gameState state)
    {
        // The mode is set before the startup messages are sent at the end, so the scripts start in
        // it.
        options.myState = state;
        cameraManager = new GameObject("CameraManager").AddComponent<CameraManager>();
        ui = new GameObject("UI");
        uiCamera = new GameObject("Camera").AddComponent<Camera>();
        new GameObject("arrow_up").AddComponent<Image>().sprite = new Sprite();
        new GameObject("arrow_down").AddComponent<Image>().sprite = new Sprite();
        button = new GameObject("OpenCloseInventory");
        button.AddComponent<Image>();
        inventory = Make("Inventory", ui);
        GameObject canvas = Make("InventoryCanvas", inventory);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<RectTransform>();
        bar = Make("InventoryBar", canvas).AddComponent<TrackGUI>();
        bar.LookDownForInventory = new GameObject("LookDownForInventory");
        bar.uiCamera = uiCamera;
        bar.UI = ui;
        // The speed is 4 here, where the host uses 5.
        bar.speed = 4f;
        Send("Awake", "OnEnable", "Start");
    }

    private void Look(float pitch)
    {
        // Pitch goes in the x Euler angle: the asserts treat 60 as looking down and 0 as looking
        // ahead.
        uiCamera.transform.eulerAngles = new Vector3(pitch, 0f, 0f);
        Send("Update");
    }

    [Theory]
    [InlineData("de-DE", "Spielen")]
    [InlineData("ja-JP", "Play")]
    public void BootTextLoadsTheSystemLanguageAndOpensTheMainMenu(string culture, string play)
    {
        // Only English and German assets are loaded, so for ja-JP the expected entry is the
        // English one.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        TextInitialization.instance = null;
        TextInitialization text = new GameObject("TextInitialization").AddComponent<TextInitialization>();
        text.EnglishText = new TextAsset(System.IO.File.ReadAllText("Text/English.json"));
        text.GermanText = new TextAsset(System.IO.File.ReadAllText("Text/German.json"));
        Send("Awake", "OnEnable", "Start");
        Assert.Equal(2, text.dictionary.Count);
        Assert.Equal(play, text.dictionary["menu_play"]);
        Assert.Equal("MainMenu", SceneManager.loadedScene);
        Assert.Equal(new[] { text.gameObject }, GameObject.live);
        // Reloads Boot and starts a second TextInitialization by messaging only that object; the
        // asserts require the first instance to stay and the newcomer to leave live.
        SceneManager.LoadScene("Boot");
        GameObject again = new GameObject("TextInitialization");
        again.AddComponent<TextInitialization>();
        foreach (string message in new[] { "Awake", "OnEnable", "Start" })
        {
            again.SendMessage(message);
        }
        Assert.Same(text, TextInitialization.instance);
        Assert.Equal("MainMenu", SceneManager.loadedScene);
        Assert.Equal(new[] { text.gameObject }, GameObject.live);
    }

    [Fact]
    public void TextWriterTypesThenHidesThePanelAndCanRunAgain()
    {
        options.myState = GameOptions.gameState.vrMode;
        Text shown = new GameObject("NumberAnimationText").AddComponent<Text>();
        GameObject panel = new GameObject("NumberAnimationImage");
        Image image = panel.AddComponent<Image>();
        AudioSource sound = panel.AddComponent<AudioSource>();
        GameObject crosshair = new GameObject("Crosshair");
        TextWriter writer = new TextWriter { fullText = "Hi", delay = 0.5f };
        writer.OnStart();
        // Three Running updates show "", "H" and "Hi" in turn, with the panel in view, the sound
        // playing, the crosshair hidden and mode changes locked throughout.
        foreach (string text in new[] { "", "H", "Hi" })
        {
            Assert.Equal(TaskStatus.Running, writer.OnUpdate());
            Assert.Equal(text, shown.text);
            Assert.Equal((0f, (byte)255), (panel.transform.localPosition.y, image.color.a));
            Assert.True(options.disableChangeMode && sound.isPlaying && !crosshair.activeSelf);
        }
        int frames = 0;
        // Counts the remaining Running updates; the asserted 7 comes from TextWriter's own timing
        // with delay 0.5 and deltaTime 0.25.
        while (writer.OnUpdate() == TaskStatus.Running)
        {
            frames++;
        }
        Assert.Equal(7, frames);
        Assert.Equal((1500f, (byte)0), (panel.transform.localPosition.y, image.color.a));
        Assert.False(options.disableChangeMode || sound.isPlaying || !crosshair.activeSelf);
        // A second OnStart restarts the run: its first update shows empty text again.
        writer.OnStart();
        writer.OnUpdate();
        Assert.Equal("", shown.text);
    }

    [Fact]
    public void InventoryInNormalModeOpensAndClosesWithTheButton()
    {
        BuildInventory(GameOptions.gameState.normalMode);
        Send("Update");
        // With speed 4 and deltaTime 0.25, the asserts expect each target y to be reached after a
        // single Update round.
        Assert.Equal(-420f, bar.transform.localPosition.y);
        Assert.Same(GameObject.Find("arrow_up").GetComponent<Image>().sprite, button.GetComponent<Image>().sprite);
        bar.OpenCloseInventory(true);
        Send("Update");
        Assert.Equal(-300f, bar.transform.localPosition.y);
        Assert.Same(GameObject.Find("arrow_down").GetComponent<Image>().sprite, button.GetComponent<Image>().sprite);
        Assert.Same(ui.transform, inventory.transform.parent);
    }

    [Fact]
    public void InventoryInVRRisesWhenLookingDownOrOpenAndHidesOtherwiseAndDuringAFade()
    {
        BuildInventory(GameOptions.gameState.vrMode);
        Assert.Equal(RenderMode.WorldSpace, bar.transform.parent.GetComponent<Canvas>().renderMode);
        Assert.False(button.activeSelf);
        Look(60f);
        Assert.Equal((-350f, ui.transform), (bar.transform.localPosition.y, inventory.transform.parent));
        Look(0f);
        Assert.Equal((-1000f, uiCamera.transform), (bar.transform.localPosition.y, inventory.transform.parent));
        bar.OpenCloseInventory(true);
        Look(0f);
        Assert.Equal(-350f, bar.transform.localPosition.y);
        // A running fade keeps the bar hidden and the inventory on the camera even while looking
        // down.
        cameraManager.isFadeing = true;
        Look(60f);
        Assert.Equal((-1000f, uiCamera.transform), (bar.transform.localPosition.y, inventory.transform.parent));
    }

    [Fact]
    public void ChangeModeIsRefusedWhileLockedElseFlipsTheModeAndRelaysTheInventory()
    {
        BuildInventory(GameOptions.gameState.normalMode);
        // While locked, ChangeMode returns before flipping or invoking changeModeAction, so
        // bar.isVR stays false.
        options.disableChangeMode = true;
        options.ChangeMode();
        Assert.Equal((GameOptions.gameState.normalMode, false), (options.myState, bar.isVR));
        options.disableChangeMode = false;
        // bar.isVR follows the mode only through changeModeAction, the one call ChangeMode makes
        // after the flip.
        options.ChangeMode();
        Assert.Equal((GameOptions.gameState.vrMode, true), (options.myState, bar.isVR));
        Assert.False(button.activeSelf);
        options.ChangeMode();
        Assert.Equal((GameOptions.gameState.normalMode, false), (options.myState, bar.isVR));
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void SwitchingModeStartsAFadeThatCameraManagerEndsAfterFadeTime()
    {
        cameraManager = new GameObject("CameraManager").AddComponent<CameraManager>();
        new GameObject("SwitchingMode").AddComponent<SwitchingMode>();
        // If the fade starts before the first Update, the timer reads 0.25, 0.5 and 0.75 after
        // three Updates. It reaches fadeTime 1 on the fourth, where CameraManager clears isFadeing
        // and resets the timer to zero.
        Send("Awake", "OnEnable", "Start", "Update", "Update", "Update");
        Assert.True(cameraManager.isFadeing);
        Send("Update");
        Assert.False(cameraManager.isFadeing);
    }
}
