// The game's start: the part of Unity's editor and engine. It builds the scenes in code and runs one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Under the invariant culture, "wait 1.5" parses and times print with a dot as the decimal
        // sign on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset clears what an earlier Main left in the static engine; the tests call Main once
        // each in one process.
        Engine.Reset();
        // The scene loader calls this builder, so it must be set before the first frame runs.
        SceneManager.sceneBuilder = BuildScene;

        // Built outside every scene and kept by DontDestroyOnLoad, so scene loads leave it; its
        // Awake runs when the first scene is woken.
        GameObject audio = new GameObject("AudioManager");
        TheAudioManager audioManager = audio.AddComponent<TheAudioManager>();
        audioManager.music = audio.AddComponent<AudioSource>();
        audioManager.sfx = audio.AddComponent<AudioSource>();
        // A separate source, because Play replaces the clip of its source, so a short effect on
        // sfx would end the long sound.
        audioManager.sfxLongElectricity = audio.AddComponent<AudioSource>();
        audioManager.musicMenu = Clip("MusicMenu");
        audioManager.musicInGame = Clip("MusicInGame");
        audioManager.uiButton = Clip("UIButton");
        audioManager.counterNumber = Clip("CounterNumber");
        audioManager.counterGo = Clip("CounterGo");
        audioManager.electricity = Clip("Electricity");
        audioManager.longElectricity = Clip("LongElectricity", 20);
        GameObject.DontDestroyOnLoad(audio);

        // LoadScene only records the index, 0 by default; Run(0) runs exactly one frame, in which
        // the scene is built, woken, started and updated.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.Run(0);

        // Ends when isPlaying turns false or input runs out, leaving the last scene loaded for the
        // caller.
        while (Application.isPlaying)
        {
            Show();
            string line = Console.ReadLine();

            if (line == null)
            {
                return;
            }

            Command(line);
        }
    }

    private static AudioClip Clip(string name, float seconds = 0.5f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Asking for Transform returns the one the GameObject constructor added rather than a second;
    /// the parent sets hierarchy and activity only, as positions stay world positions.
    /// </summary>
    private static T New<T>(string name, Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Index 0 is the menu, 1 a game against the CPU, 2 a two-player game, 3 the jumper, 4 the
    /// joystick test; any index above 4 gets only the camera, which Camera.main finds by its tag.
    /// </summary>
    private static void BuildScene(int buildIndex)
    {
        New<Camera>("Main Camera").gameObject.tag = "MainCamera";

        if (buildIndex == 0)
        {
            New<CambioEscena>("Menu");
        }
        else if (buildIndex <= 2)
        {
            BuildGame(buildIndex);
        }
        else if (buildIndex == 3)
        {
            New<Rigidbody>("Jumper").gameObject.AddComponent<JumperControl>().forceMagnitude = 5;
        }
        else if (buildIndex == 4)
        {
            ControlTest controlTest = New<ControlTest>("Joystick");
            controlTest.transform.position = new Vector3(3, 0, 0);
            controlTest.controlFactor = 2;
        }
    }

    private static void BuildGame(int buildIndex)
    {
        GiroPlato giroPlato = New<GiroPlato>("Plate");
        giroPlato.timeSpin = 5;
        // The plate starts disabled, so its Update does not run until something enables it.
        giroPlato.enabled = false;

        // The ray prefabs stay inactive, so that only their copies run.
        Transform prefabs = New<Transform>("Prefabs");
        prefabs.gameObject.SetActive(false);
        // RayoManager starts inactive, so it is neither woken nor started until its object, handed
        // to GameManager below, is activated; its two prefabs have clips of 4 and 6 s.
        RayoManager rayoManager = New<RayoManager>("RayoManager");
        rayoManager.raysPrefabs = new[] { RayPrefab(prefabs, 4), RayPrefab(prefabs, 6) };
        rayoManager.gameObject.SetActive(false);

        GameManager gameManager = New<GameManager>("GameManager");
        gameManager.countDownText = New<Text>("CountDown");
        gameManager.playerWinText = New<Text>("WinText");
        // Show prints only enabled Text; the inactive restart button is invisible to the restart
        // command until shown.
        gameManager.countDownText.enabled = gameManager.playerWinText.enabled = false;
        gameManager.button = new GameObject("RestartButton");
        gameManager.button.SetActive(false);
        // Falls from 1 to 0 over 0.4 s, giving 0.5 at 0.2 s, and stays 0 after.
        gameManager.animationCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.4f, 0));
        gameManager.RayoManager = rayoManager.gameObject;
        gameManager.giroPlatoScript = giroPlato;

        Player(1);

        // Player 1 is in both games; scene 2 adds player 2 and stops there, scene 1 adds the CPU
        // instead.
        if (buildIndex == 2)
        {
            Player(2);
            return;
        }

        MovIA movIA = New<MovIA>("CPU");
        movIA.maxTiming = 50;
        // The sensor child has its own collider, so "ray Sensor" reaches IA and "ray CPU" reaches
        // MovIA; IA gets the CPU's Animator and Rigidbody.
        IA ia = New<IA>("Sensor", movIA);
        ia.gameObject.AddComponent<Collider>();
        ia.anim = movIA.gameObject.AddComponent<Animator>();
        ia.playerRigidbody = movIA.gameObject.AddComponent<Rigidbody>();
        ia.movIAScript = movIA;
    }

    private static GameObject RayPrefab(Transform prefabs, float clipLength)
    {
        RayBehaviour ray = New<RayBehaviour>("Ray" + clipLength, prefabs);
        ray.fadeInCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 1));
        ray.minDifficulty = 0.5f;
        ray.maxDifficulty = 1.5f;
        // At the end of each clip, clipLength seconds at the Animator's speed, EndAnimation is
        // sent once to the ray's scripts.
        Animator animator = ray.gameObject.AddComponent<Animator>();
        animator.clipLength = clipLength;
        animator.clipEndEvent = "EndAnimation";

        // The tag and collider are what the ray command and the tests look for; the line runs
        // between cathodes at x -9 and 9, height 0.5.
        MicrowaveRenderer rayo = New<MicrowaveRenderer>("Rayo", ray);
        rayo.gameObject.tag = "Rayo";
        rayo.gameObject.AddComponent<Collider>();
        rayo.gameObject.AddComponent<LineRenderer>();
        rayo.catodoIzq = New<Transform>("CatodoIzq", rayo);
        rayo.catodoIzq.position = new Vector3(-9, 0.5f, 0);
        rayo.catodoDer = New<Transform>("CatodoDer", rayo);
        rayo.catodoDer.position = new Vector3(9, 0.5f, 0);
        rayo.rayDeployCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        rayo.noise1Amplitude = 1;
        rayo.noise1Frecuency = 0.3f;
        rayo.waveResolution = 10;
        return ray.gameObject;
    }

    private static void Player(int playerNumber)
    {
        PlayerMovement player = New<PlayerMovement>("Player" + playerNumber);
        player.playerNumber = playerNumber;
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<Animator>();
        player.stepParticleSystem = player.gameObject.AddComponent<ParticleSystem>();
        player.v1 = New<Image>("Player" + playerNumber + "Lives");
        player.v2 = player.v1.gameObject.AddComponent<Image>();
        player.v3 = player.v1.gameObject.AddComponent<Image>();
    }

    /// <summary>
    /// Each command ends by running frames: "wait 1.5" runs round(1.5 / 0.02) = 75, any other line
    /// one, unknown or empty ones included.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;

        switch (words.FirstOrDefault())
        {
            case "vscpu":
                // Works only while the active Menu object exists; otherwise Find prints a notice
                // and ?. skips the call.
                Find("Menu")?.GetComponent<CambioEscena>().CambioMenu();
                break;
            case "versus":
                Find("Menu")?.GetComponent<CambioEscena>().CambioMenuMP();
                break;
            case "exit":
                Find("Menu")?.GetComponent<CambioEscena>().Salir();
                break;
            case "restart":
                // GameObject.Find skips inactive objects, so restart waits until the button is
                // activated.
                if (Find("RestartButton") != null)
                {
                    GameManager.instance.Restart();
                }
                break;
            case "shake":
                Find("GameManager")?.GetComponent<GameManager>().ShakeCamera();
                break;
            case "hold":
                // A held axis keeps its value until set again; a missing argument makes the index
                // throw.
                Input.SetAxis(words[1], float.Parse(words[2]));
                break;
            case "press":
                // The key is down only in the next frame, which this command runs; a name outside
                // KeyCode makes Enum.Parse throw.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "ray":
                Ray(words[1]);
                break;
            case "wait":
                seconds = float.Parse(words[1]);
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }

        Engine.Run(seconds);
    }

    // What Unity's physics would report: the live ray's enabled collider enters the object.
    private static void Ray(string name)
    {
        GameObject rayo = GameObject.FindGameObjectsWithTag("Rayo").FirstOrDefault(go => go.GetComponent<Collider>().enabled);

        if (rayo == null)
        {
            Console.WriteLine("No ray is live");
        }
        else
        {
            // OnTriggerEnter reaches every MonoBehaviour on the named object, with the ray's
            // collider as argument.
            Find(name)?.SendMessage("OnTriggerEnter", rayo.GetComponent<Collider>());
        }
    }

    private static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);

        if (found == null)
        {
            Console.WriteLine("No object " + name + " here");
        }

        return found;
    }

    private static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().buildIndex + " at " + Time.time.ToString("0.00") + " s");

        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine("  " + go.name + " " + go.transform.position + " facing " + go.transform.forward + string.Concat(go.GetComponents<Component>().Select(Describe)));
        }
    }

    /// <summary>
    /// Disabled Text and empty LineRenderers add nothing; a line shows its first, middle and last
    /// points, with 11 points indexes 0, 5 and 10; an Animator lists only its true bools among
    /// IsRunning, Jump and Die.
    /// </summary>
    private static string Describe(Component component) => component switch
    {
        Text text when text.enabled => " text \"" + text.text + "\"",
        Image image => image.enabled ? " life" : " (life gone)",
        Animator animator => " speed " + animator.speed.ToString("0.00") + string.Concat(new[] { "IsRunning", "Jump", "Die" }.Where(animator.GetBool).Select(p => " " + p)),
        LineRenderer line when line.numPositions > 0 => " line " + line.GetPosition(0) + line.GetPosition(line.numPositions / 2) + line.GetPosition(line.numPositions - 1) + " of " + line.numPositions + " points, alpha " + line.startColor.a.ToString("0.00"),
        Collider collider => collider.enabled ? " collider on" : " collider off",
        ParticleSystem particles => " particles " + particles.emission.rateOverTime,
        _ => ""
    };
}
