// Does the engine's part, and no more: builds the scenes as their scene files would hold them,
// calls the scripts' messages by name frame by frame, and takes a user's commands from standard
// input, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class Engine
{
    /// <summary>
    /// Coroutines waiting to resume, each with the seconds of game time left before its next step;
    /// Frame takes the whole list and hands each entry to Resume, which adds it back while it still
    /// runs.
    /// </summary>
    private readonly List<(IEnumerator routine, float wait)> coroutines = new List<(IEnumerator, float)>();
    /// <summary>
    /// Coins already sent to the player. Destroy only queues a picked coin, so it stays in the
    /// scene until the frame ends; without this set, two coin commands before a frame would enter
    /// the same coin twice.
    /// </summary>
    private readonly HashSet<GameObject> enteredCoins = new HashSet<GameObject>();
    /// <summary>
    /// Set only when a level is built; in MainScene it stays null, so coin and hit do nothing there
    /// and state prints no player line.
    /// </summary>
    private GameObject player;

    public static void Main(string[] args)
    {
        // The first argument names the scene to start in; with none the run starts in MainScene.
        var engine = new Engine(args.Length > 0 ? args[0] : "MainScene");
        string line;
        // The quit flag is tested before reading, so no line is read after a script calls
        // Application.Quit; end of input also ends the run.
        while (!Application.quitted && (line = Console.ReadLine()) != null)
            engine.Do(line);
        if (Application.quitted)
            Console.WriteLine("Application.Quit: the run ends");
    }

    public Engine(string scene)
    {
        // Set before the scene loads, so scripts that read Screen in Awake or Start see 1920 by
        // 1080; the tests' click positions are on this screen.
        Screen.width = 1920;
        Screen.height = 1080;
        Load(scene);
    }

    public void Do(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and falls into case null, and
        // extra spaces between words do no harm.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture reads "0.5" the same in every locale; a missing or unreadable
        // argument throws, and nothing here catches it.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "frames":
                // Runs the given count of frames and stops early once a script quits; a count of
                // zero or less runs none.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quitted; i--)
                    Frame();
                break;
            case "tap":
                // One touch beginning at the screen's horizontal middle (960) at the given height;
                // Frame clears it, so it lasts a single frame.
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f, Number(1)) } };
                break;
            case "tilt":
                // Unlike touches, keys and clicks, the tilt is not cleared by Frame and holds
                // until the next tilt command.
                Input.acceleration = new Vector3(Number(1), Number(2), 0f);
                break;
            case "key":
                // The key is looked up by its KeyCode name and counts as released in the next
                // frame only; an unknown name throws.
                Input.keysUp.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                // The click waits for the next OnGUI pass, where the first button whose rect holds
                // it takes it; a click no button takes is dropped at the frame's end.
                GUI.click = new Vector2(Number(1), Number(2));
                break;
            case "coin":
                // Coins are taken in scene order, coin1 first, skipping those already entered.
                var coin = GameObject.scene.Find(o => o.tag == "coin" && !enteredCoins.Contains(o));
                if (player is not null && coin is not null)
                {
                    enteredCoins.Add(coin);
                    Send(player, "OnTriggerEnter", coin.GetComponent<Collider>());
                }
                break;
            case "hit":
                // The first active object with the tag is the one hit; with no such object, or no
                // player, nothing is sent.
                var other = GameObject.FindWithTag(words[1]);
                if (player is not null && other is not null)
                    Send(player, "OnCollisionEnter", new Collision { gameObject = other });
                break;
            case "gui":
                // drawn holds only the last OnGUI pass, because Frame clears it just before that
                // pass.
                GUI.drawn.ForEach(Console.WriteLine);
                foreach (var text in GameObject.scene.Select(o => o.GetComponent<GUIText>()).Where(t => t is not null))
                    Console.WriteLine("text " + text.text);
                break;
            case "state":
                foreach (var o in GameObject.scene)
                    Console.WriteLine($"{o.name} {(o.activeSelf ? "active" : "inactive")} at {o.transform.position}");
                if (player is not null)
                    Console.WriteLine($"player rotation {player.transform.eulerAngles}, force {player.GetComponent<Rigidbody>().force}");
                Console.WriteLine($"timeScale {Time.timeScale}, audio paused {AudioListener.pause}");
                foreach (var pref in PlayerPrefs.values)
                    Console.WriteLine($"pref \"{pref.Key}\" = {pref.Value}");
                break;
            case "load":
                Load(words[1]);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Calls a message by name on every script of the scene's active objects, as the engine does.</summary>
    public void Send(string message, params object[] args)
    {
        // The list is copied first, so objects a script creates during the pass join the scene
        // without getting this message or changing the walk.
        foreach (var o in GameObject.scene.ToList())
            Send(o, message, args);
    }

    private void Send(GameObject target, string message, params object[] args)
    {
        // Inactive objects, such as coinsound as built, get no messages at all.
        if (!target.activeSelf)
            return;
        foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
        {
            // GetMethod finds only public methods, and the script is passed over unless the method
            // takes as many parameters as there are arguments.
            var method = script.GetType().GetMethod(message);
            // A method that returns an IEnumerator is run as a coroutine: Resume with no wait
            // takes its first step at once, inside this message.
            if (method != null && method.GetParameters().Length == args.Length && method.Invoke(script, args) is IEnumerator routine)
                Resume(routine, 0f);
        }
    }

    /// <summary>Runs a coroutine on to its next yield once its wait is over; a WaitForSeconds holds it that long.</summary>
    private void Resume(IEnumerator routine, float wait)
    {
        // With wait left the routine only goes back on the list. Otherwise it takes one step: a
        // WaitForSeconds yield waits that many seconds, any other yield resumes next frame, and a
        // finished routine is dropped. WaitForSeconds(2) at timeScale 1 loses 1/60 a frame and
        // steps again after about 120 frames.
        if (wait > 0f)
            coroutines.Add((routine, wait));
        else if (routine.MoveNext())
            coroutines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0f));
    }

    private void Frame()
    {
        // Frames are a fixed 1/60 second, scaled: timeScale 0.5 gives 1/120, and 0 gives 0, which
        // stops coroutine waits while paused.
        Time.deltaTime = Time.timeScale / 60f;
        // Only FixedUpdate is held back at timeScale 0; Update and OnGUI still run, so paused
        // menus keep working.
        if (Time.timeScale != 0f)
            Send("FixedUpdate");
        Send("Update");
        // Copied and emptied first, since Resume adds back to the list; coroutines thus step after
        // Update and before LateUpdate.
        var running = coroutines.ToList();
        coroutines.Clear();
        foreach (var (routine, wait) in running)
            Resume(routine, wait - Time.deltaTime);
        Send("LateUpdate");
        // Cleared just before OnGUI, so after the frame drawn holds this frame's pass alone.
        GUI.drawn.Clear();
        Send("OnGUI");
        // Clicks, touches and released keys last one frame.
        GUI.click = null;
        Input.touches = new Touch[0];
        Input.keysUp.Clear();
        // Now flagged so they test false, and GameObjects leave the scene; a destroyed component
        // is only flagged, as the cast gives null and Remove finds nothing.
        foreach (var o in Object.destroying)
        {
            o.destroyed = true;
            GameObject.scene.Remove(o as GameObject);
        }
        Object.destroying.Clear();
        // LoadLevel only records the name, so the rest of the frame runs on the old scene; the
        // name is cleared before loading so it is not loaded again next frame.
        if (Application.levelToLoad is string scene)
        {
            Application.levelToLoad = null;
            Load(scene);
        }
    }

    public void Load(string scene)
    {
        // Both levels share one builder, given the coin script and level script that set them
        // apart.
        Action build = scene switch
        {
            "MainScene" => MainScene,
            "jetscene2" => Level<coincollection2, SecondScene>,
            "jetscene3" => Level<coincollection3, ThirdScene>,
            _ => null
        };
        // An unknown name leaves the current scene and its coroutines as they were.
        if (build == null)
        {
            Console.WriteLine($"no scene named {scene} is here");
            return;
        }
        // Old objects are flagged destroyed so references to them that outlive the scene test
        // false; coroutines and entered coins belong to the old scene and go with it.
        GameObject.scene.ForEach(o => o.destroyed = true);
        GameObject.scene.Clear();
        coroutines.Clear();
        enteredCoins.Clear();
        player = null;
        build();
        Console.WriteLine($"scene {scene} loaded");
        // Each message goes to the whole scene before the next is sent, so the scene's Awakes all
        // run before any Main, and those before any Start.
        Send("Awake");
        Send("Main");
        Send("Start");
    }

    /// <summary>
    /// No player is made here, so player stays null in this scene.
    /// </summary>
    private void MainScene()
    {
        var ads = new GameObject("ads");
        ads.AddComponent<AdmobInterstitial>();
        ads.AddComponent<ChartBoost>();
        ads.AddComponent<HeyZap>();
        ads.AddComponent<CallLeadbolt>();
        ads.AddComponent<LeadboltAd>();
        var counter = new GameObject("counter");
        counter.AddComponent<GUIText>();
        counter.AddComponent<NewBehaviourScript>();
    }

    private void Level<TCoins, TLevel>() where TCoins : MonoBehaviour, new() where TLevel : MonoBehaviour, new()
    {
        player = new GameObject("player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayersControls3>();
        player.AddComponent<TCoins>();
        player.AddComponent<TLevel>();
        player.AddComponent<SpaceCraftDestroy>();
        new GameObject("craft") { tag = "craft" };
        new GameObject("camera").AddComponent<SmoothFollow>();
        // Thirty coins one behind another along z: coin1 at 10, coin30 at 300, with the endpoint
        // beyond at 310.
        for (int i = 1; i <= 30; i++)
        {
            var coin = new GameObject("coin" + i) { tag = "coin" };
            coin.transform.position = new Vector3(0f, 0f, 10f * i);
            coin.AddComponent<Collider>();
            coin.AddComponent<Rotate>();
        }
        new GameObject("ring").AddComponent<RingRotate>();
        new GameObject("ground") { tag = "ground" };
        new GameObject("endpoint") { tag = "endpoint" }.transform.position = new Vector3(0f, 0f, 310f);
        new GameObject("planemusic");
        // coinsound starts inactive; the tests see it made active when a coin is picked.
        new GameObject("coinsound").SetActive(false);
        new GameObject("guiSpeedElement");
        // Built once every scene object exists, keyed by name; the names here are all distinct, as
        // ToDictionary throws on a repeat.
        var references = GameObject.scene.ToDictionary(o => o.name);
        foreach (var prefab in new[] { "explosion", "MyGameObject" })
        {
            // Made and then taken out of the scene, so they serve only as originals for
            // Instantiate and get no messages; their clones, named with "(Clone)", do join the
            // scene.
            references[prefab] = new GameObject(prefab);
            GameObject.scene.Remove(references[prefab]);
        }
        // A field named target gets the player, or its transform where the field is a Transform.
        references["target"] = player;
        // As the scene file would: object fields point at the objects of their name, and art
        // fields get a blank one named after the field.
        foreach (var script in GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()))
            foreach (var field in script.GetType().GetFields())
            {
                // Only public fields are looked at. A Texture field named gameover gets a Texture
                // named gameover, which GUI.DrawTexture records as "texture gameover"; a
                // GameObject field named craft gets the craft object.
                var type = field.FieldType;
                object value = type == typeof(GUIStyle) ? new GUIStyle { name = field.Name }
                    : type == typeof(GUISkin) ? new GUISkin { name = field.Name }
                    : type == typeof(Texture) ? new Texture { name = field.Name }
                    : references.TryGetValue(field.Name, out var o) ? (type == typeof(Transform) ? (object) o.transform : o)
                    : null;
                // Fields that match no rule keep whatever the script gave them.
                if (value != null)
                    field.SetValue(script, value);
            }
    }
}
