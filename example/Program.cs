// The host's part that Unity plays in the game: it builds the boot and MainMenu scenes, sends their
// messages and runs frames, then plays a fixed short session, printing a line after each step.
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.EGO;
using EGO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game's scripts without the Unity engine. Make creates each object, and every new object
/// joins the shared GameObject.live list. Send delivers named messages to live objects from a given
/// index on, and Frames sends one round of Update per frame. Main first builds and starts the boot
/// object with six language files. It then notes the live count, so only the main menu objects
/// built after that point get their own Awake, OnEnable and Start. Finally it fixes Time.deltaTime
/// and plays a VR switch, two camera pitches, a TextWriter run and a return to normal mode,
/// printing the state after each step.
/// </summary>
public static class Program
{
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    // Sends each message to every live object from index first on, as Unity does to a scene's objects.
    static void Send(int first, params string[] messages)
    {
        foreach (string message in messages)
        {
            // GetRange copies the slice before any message goes out, so objects created while a
            // message runs don't get it in this round. The index skips earlier objects: if live
            // held 1 object when mainMenu was read, Send(1, ...) leaves that one out.
            foreach (GameObject gameObject in GameObject.live.GetRange(first, GameObject.live.Count - first))
            {
                gameObject.SendMessage(message);
            }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Starts at index 0, so boot and main menu objects alike get each frame's Update.
            Send(0, "Update");
        }
    }

    public static void Main(string[] args)
    {
        // The folder is a relative path resolved against the working directory; each language name
        // gets ".json" appended, so "English" reads src/Text/English.json, and ReadAllText throws
        // if a file is absent.
        string folder = args.Length > 0 ? args[0] : "src/Text";
        Func<string, TextAsset> load = file => new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(folder, file + ".json")));
        TextInitialization text = Make("TextInitialization").AddComponent<TextInitialization>();
        text.EnglishText = load("English");
        text.GermanText = load("German");
        text.PortugalText = load("Portuguese");
        text.SpanishText = load("Spanish");
        text.FrenchText = load("French");
        text.ItalianText = load("Italian");
        // Each message reaches every live object before the next message is sent, so all Awake
        // calls finish before any OnEnable.
        Send(0, "Awake", "OnEnable", "Start");
        Console.WriteLine($"system language {Application.systemLanguage}, scene {SceneManager.loadedScene}");
        foreach (string key in text.dictionary.Keys)
        {
            Console.WriteLine($"  {key} = {text.dictionary[key]}");
        }

        // Taken after boot has run, so later startup messages skip whatever boot left alive, and
        // those objects never get Awake or Start twice.
        int mainMenu = GameObject.live.Count;
        GameOptions options = Make("GameOptions").AddComponent<GameOptions>();
        CameraManager cameraManager = Make("CameraManager").AddComponent<CameraManager>();
        GameObject ui = Make("UI");
        Camera camera = Make("Camera").AddComponent<Camera>();
        GameObject lookDown = Make("LookDownForInventory");
        // Named sprites let the printed button field show which sprite the button holds; a null
        // sprite prints empty.
        Make("arrow_up").AddComponent<Image>().sprite = new Sprite { name = "arrow_up" };
        Make("arrow_down").AddComponent<Image>().sprite = new Sprite { name = "arrow_down" };
        Image button = Make("OpenCloseInventory").AddComponent<Image>();
        GameObject inventory = Make("Inventory", ui);
        GameObject canvas = Make("InventoryCanvas", inventory);
        canvas.AddComponent<Canvas>();
        // RectTransform is added beside the Transform made by the constructor, and transform keeps
        // pointing at the first one.
        canvas.AddComponent<RectTransform>();
        TrackGUI bar = Make("InventoryBar", canvas).AddComponent<TrackGUI>();
        bar.LookDownForInventory = lookDown;
        bar.uiCamera = camera;
        bar.popUp = Make("PopUp");
        bar.UI = ui;
        bar.speed = 5f;
        Text shown = Make("NumberAnimationText").AddComponent<Text>();
        GameObject panel = Make("NumberAnimationImage");
        // Starts the panel off screen and fully transparent, the same values the tests expect once
        // a TextWriter run has ended.
        panel.transform.localPosition = new Vector3(0f, 1500f, 0f);
        panel.AddComponent<Image>().color = new Color32(255, 255, 255, 0);
        panel.AddComponent<AudioSource>();
        GameObject crosshair = Make("Crosshair");
        Make("SwitchingMode").AddComponent<SwitchingMode>();
        Make("UndloadResources").AddComponent<UndloadResources>();
        Send(mainMenu, "Awake", "OnEnable", "Start");
        // Every Update then adds 0.1 s, so a CameraManager fade with fadeTime 1 ends after about
        // ten frames; Frames(3) is inside such a fade and Frames(20) is past it.
        Time.deltaTime = 0.1f;

        // The :0 format rounds each y to a whole number; inventory's parent is printed by name
        // because it can change between steps.
        Action<string> print = step => Console.WriteLine(
            $"{step}: bar y {bar.transform.localPosition.y:0}, under {inventory.transform.parent.gameObject.name}, "
            + $"button {button.sprite?.name}, text \"{shown.text}\", panel y {panel.transform.localPosition.y:0} "
            + $"alpha {panel.GetComponent<Image>().color.a}, crosshair {crosshair.activeSelf}, "
            + $"lock {options.disableChangeMode}, {options.myState}, fading {cameraManager.isFadeing}");
        Frames(2);
        print("started");
        // An x angle of 60 is treated as looking down, as in the tests; the reset to zero at the
        // next pitch change means looking ahead.
        camera.transform.eulerAngles = new Vector3(60f, 0f, 0f);
        // Flips normal to VR unless disableChangeMode is set, then invokes whatever
        // changeModeAction holds.
        options.ChangeMode();
        Frames(3);
        print("VR during the fade, looking down");
        Frames(20);
        print("VR after the fade, looking down");
        camera.transform.eulerAngles = Vector3.zero;
        Frames(20);
        print("VR looking ahead");

        // The text comes from the second argument when given, else "Welcome".
        TextWriter writer = new TextWriter { fullText = args.Length > 1 ? args[1] : "Welcome", delay = 0.6f };
        writer.OnStart();
        bool tried = false;
        // One frame runs after each update, so the scene's Update calls interleave with the
        // typing.
        while (writer.OnUpdate() == TaskStatus.Running)
        {
            Frames(1);
            // The tried flag makes the switch attempt happen once, on the first frame that shows
            // any text; ChangeMode returns without flipping while disableChangeMode is true.
            if (!tried && shown.text.Length > 0)
            {
                tried = true;
                options.ChangeMode();
                print("mode switch tried while typing");
            }
        }
        print("text done");

        // If the attempt during typing was refused, this flips VR back to normal, matching the
        // step names that follow.
        options.ChangeMode();
        bar.OpenCloseInventory(true);
        Frames(20);
        print("normal mode, inventory opened");
        bar.OpenCloseInventory(false);
        Frames(20);
        print("normal mode, inventory closed");
    }
}
