// The start: builds the level scene and plays it from typed commands.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Seconds per simulated frame; every wait is cut into frames of this length.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>
    /// Prints the state after the build and after each input line until input ends; the first
    /// argument picks the level.
    /// </summary>
    public static void Main(string[] args)
    {
        Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Parents the object before setting its active flag; because Find sees only objects active in
    /// the hierarchy, an inactive parent such as LevelupPanel hides children like Next.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null)
            g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A Collider lets the object be the third word of a command, whose Collider is then passed to
    /// the trigger method.
    /// </summary>
    static GameObject Collide(GameObject g)
    {
        g.AddComponent<Collider>();
        return g;
    }

    // Returns the scene's AudioClipsSource, which a reloaded scene removes.
    public static AudioClipsSource Build(int level)
    {
        // Loading destroys everything from the previous build except objects marked
        // DontDestroyOnLoad, such as Singleton instances, so GameManager keeps its fields while
        // the level is rebuilt.
        SceneManager.LoadScene("Level");
        // Time is static, and a paused or ended game leaves timeScale at 0.
        Time.timeScale = 1;
        GameManager.Instance.CurrentLevel = level;

        var clips = Make("Clips").AddComponent<AudioClipsSource>();
        // Each AudioClip field gets a clip named after it without leading underscores, so
        // _ButtonPressed logs as ButtonPressed.
        foreach (var field in typeof(AudioClipsSource).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(clips, new AudioClip { name = field.Name.TrimStart('_') });
        Make("Ads").AddComponent<MidatixMonetization>();

        var gp = Make("GamePlay").AddComponent<GamePlayManager>();
        // Level l lasts 115 + 10 × l seconds: 125 for level 1 and 215 for level 10. Every level
        // names its two inactive stones Stone1 and Stone2, so Find reaches only the pair that
        // LevelSetup activates.
        gp.GamePlayLevelSetup = Enumerable.Range(1, 10).Select(l => new GamePlayLevel
        {
            Time = 115 + 10 * l,
            Stones = Enumerable.Range(1, 2).Select(s => Collide(Make("Stone" + s, active: false)).AddComponent<StoneCollectingScript>().gameObject).ToArray()
        }).ToArray();

        var ui = Make("UI").AddComponent<UIManager>();
        ui.GpManager = gp;
        ui.Objectives = Enumerable.Range(1, 10).Select(l => "Collect the stones of level " + l).ToArray();
        ui.PlayerPower = Make("Power").AddComponent<Image>();
        ui.GameOverPanel = Make("GameOverPanel", active: false);
        ui.LevelupPanel = Make("LevelupPanel", active: false);
        Make("Next", Make("Buttons", ui.LevelupPanel));
        ui.InstructionText = Make("Instruction").AddComponent<Text>();
        ui.MiniMap = Make("MiniMap");
        ui.biMini = ui.MiniMap.AddComponent<bl_MiniMap>();
        ui.ConvertBtn = Make("ConvertBtn");
        ui.ConvertBtn.AddComponent<Button>();
        // Screen and the tests reach this overlay as ConvertBtn's child 0.
        Make("Overlay", ui.ConvertBtn).AddComponent<Image>().fillAmount = 0;
        ui.Timer = Make("Timer", active: false);
        ui.Timer.AddComponent<TimerScript>().text = ui.Timer.AddComponent<Text>();
        ui.PausePanel = Make("PausePanel", active: false);
        Make("Popup", ui.PausePanel).transform.localScale = new Vector3();

        ui.Player = Make("Player");
        ui.Player.AddComponent<Animator>();
        var player = ui.Player.AddComponent<PlayerManager>();
        player.Man = Collide(Make("man", ui.Player));
        player.Stone = Collide(Make("stone", ui.Player, false));
        player.Effects = Make("Effects", ui.Player, false);
        player.Effects.AddComponent<ParticlecollisionScript>();

        for (int i = 1; i <= 2; i++)
            Collide(Make("Mafia" + i, tag: "Mafia")).AddComponent<MafiaMemberController>();

        var car = Make("Car");
        car.AddComponent<splineMove>().waypoints = new[] { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(20, 0, 20), new Vector3(0, 0, 20) };
        var traffic = Collide(Make("CarTrigger", car)).AddComponent<TrafficAIScript>();
        traffic.ParentObject = car;
        traffic.Tyres = Enumerable.Range(1, 4).Select(i => Make("Tyre" + i, car)).ToArray();
        Collide(Make("Car2", tag: "Traffic"));

        var vehicle = Make("Vehicle").AddComponent<VehicleSelectionHandler>();
        vehicle.textures = new[] { "Red", "Blue", "Green" }.Select(n => new Texture { name = n }).ToArray();
        vehicle.Model = Make("Model");
        vehicle.Model.AddComponent<Renderer>().material.mainTexture = vehicle.textures[0];

        // One frame runs every active script's Start and first Update before any command.
        Engine.Frame(Step);
        return clips;
    }

    public static void Command(string line)
    {
        // Runs of spaces split the words; a blank line is ignored.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait")
        {
            // Seconds round to whole frames: 1 gives 50 frames, 0.24 gives 12.
            for (int frames = (int)Math.Round(float.Parse(words[1]) / Step); frames > 0; frames--)
                Engine.Frame(Step);
            return;
        }
        // Checks the receiver and the optional collider source, skipping the method name at index
        // 1; the first word with no active object is reported and nothing is sent.
        var missing = words.Take(3).Where((w, i) => i != 1 && GameObject.Find(w) == null).FirstOrDefault();
        if (missing != null)
            Console.WriteLine("no active object named " + missing);
        else if (words.Length > 1)
            GameObject.Find(words[0]).SendMessage(words[1], words.Length > 2 ? GameObject.Find(words[2]).GetComponent<Collider>() : null);
    }

    public static string Screen()
    {
        var ui = UIManager.instance;
        var state = $"scene {SceneManager.GetActiveScene().name} | timeScale {Time.timeScale} | LevelCompleted {PlayerPrefs.GetInt("LevelCompleted")}";
        // A UIManager destroyed by a scene load compares equal to null, so then only the general
        // state is shown.
        if (ui == null)
            return state;
        var overlay = ui.ConvertBtn.transform.GetChild(0).GetComponent<Image>();
        // Create adds the music source before the effects one, so the first AudioSource is the
        // music.
        var music = SoundManager.Instance.GetComponent<AudioSource>();
        // A name appears under shown only while it is active in the hierarchy.
        var shown = new[] { "GameOverPanel", "LevelupPanel", "Next", "PausePanel", "MiniMap", "Timer", "man", "stone", "Effects", "Mafia1", "Mafia2" };
        return $"{state} | timer {ui.Timer.GetComponent<Text>().text} | power {ui.PlayerPower.fillAmount:0.0#}"
            + $" | convert {overlay.fillAmount:0.000} {(ui.ConvertBtn.GetComponent<Button>().enabled ? "ready" : "locked")}"
            + $" | shown {string.Join(",", shown.Where(n => GameObject.Find(n) != null))} | popup {ui.PausePanel.transform.GetChild(0).localScale.x:0.00}"
            + $" | music {music.clip?.name ?? "-"} {(music.isPlaying ? "playing" : "stopped")}"
            + $" | car {GameObject.Find("Car").transform.position} tyre {GameObject.Find("Tyre1").transform.eulerAngles.x % 360}"
            + $" | vehicle {GameObject.Find("Model").GetComponent<Renderer>().material.mainTexture.name}";
    }
}
