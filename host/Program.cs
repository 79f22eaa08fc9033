/*
 * Runs the game from the console with no engine behind it. Main takes an optional --data folder,
 * and Start points the save path there, hooks Application.quitting and registers the three scene
 * builders before loading the first scene. Each input line then goes to Execute, which splits it
 * into words and passes them to Run. Execute reports a Refused as a one-line reason and prints any
 * other exception whole, then advances one frame unless a quit was seen. The commands find their
 * targets through Active and PlayerCar, which search the engine's object list, and report through
 * Show, Look and Describe.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Builds the scenes, loads the splash screen, then reads one
/// command a line and runs one frame (1/60 s) after each.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every command is followed by one frame of this length; commands that take seconds turn them
    /// into frames with FrameCount, so 0.5 s becomes 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Set by the quit command or by Application.quitting; once true, Main stops reading, Execute
    /// skips its frame and Frames stops early.
    /// </summary>
    public static bool Quitting { get; private set; }

    public static void Main(string[] args)
    {
        // The folder is the word after --data; with no --data, or with --data as the last word,
        // the default save path stays.
        int data = Array.IndexOf(args, "--data");
        Start(data >= 0 && data + 1 < args.Length ? args[data + 1] : null);
        string line;
        // Input also ends when ReadLine gives null at end of input, not only on quit.
        while (!Quitting && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Points the saves at dataPath (when given), registers the scenes and loads the first one.
    /// </summary>
    public static void Start(string dataPath, Scenes first = Scenes.SplashScreen)
    {
        if (dataPath != null)
        {
            // GetFullPath resolves a relative folder against the current directory at this moment.
            Application.persistentDataPath = System.IO.Path.GetFullPath(dataPath);
        }
        // Start can be called again, so the handler is removed before it is added, which leaves it
        // hooked exactly once.
        Quitting = false;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // Scenes are registered under the enum names, so a load by name must use those same
        // spellings; registering a name again replaces its builder.
        Engine.AddScene(Scenes.SplashScreen.ToString(), SplashScreenScene.Build);
        Engine.AddScene(Scenes.PlayerSelection.ToString(), PlayerSelectionScene.Build);
        Engine.AddScene(Scenes.GamePlay.ToString(), GamePlayScene.Build);
        Engine.Load(first.ToString());
    }

    static void Quit()
    {
        Quitting = true;
    }

    /// <summary>
    /// Runs one command, then one frame; a bad or refused command prints why.
    /// </summary>
    public static void Execute(string line)
    {
        // A null separator array splits on any whitespace and empty entries are dropped, so a
        // blank line does nothing, not even a frame.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Run(words[0], words.Skip(1).ToArray());
        }
        catch (Refused e)
        {
            // A refusal prints the command and the reason, for example "wait: needs more words;
            // see the README".
            Console.WriteLine(words[0] + ": " + e.Message);
        }
        catch (Exception e)
        {
            // As the engine does, a script's exception is logged and the game goes on.
            Console.WriteLine(e);
        }
        // A refused or failing command still costs one frame, unless it caused a quit.
        if (!Quitting)
        {
            Engine.Frame(FrameTime);
        }
    }

    static void Run(string command, string[] args)
    {
        switch (command)
        {
            case "wait":
                // For wait 1, FrameCount gives 60, so 59 frames run here and Execute's own frame
                // makes 60; for wait 0 the count is -1 and only Execute's frame runs.
                Frames(FrameCount(Number(args, 0)) - 1, null);
                break;
            case "click":
                Click(Active(args));
                break;
            case "pick":
                ColorPickerTriangle picker = UnityEngine.Object.FindObjectOfType<ColorPickerTriangle>();
                if (picker == null)
                {
                    throw new Refused("no colour picker is open");
                }
                // Takes red, green and blue; the three-argument Color sets alpha to 1.
                picker.TheColor = new Color(Number(args, 0), Number(args, 1), Number(args, 2));
                break;
            // Nonzero means true for both flags; the third number is parsed inside the loop, so
            // with no WheelCollider children it is never read or checked.
            case "car":
                RCC_CarControllerV3 car = PlayerCar();
                car.speed = Number(args, 0);
                car.driftingNow = Number(args, 1) != 0;
                foreach (WheelCollider wheel in car.GetComponentsInChildren<WheelCollider>())
                {
                    wheel.grounded = Number(args, 2) != 0;
                }
                break;
            case "move":
                Transform body = PlayerCar().transform;
                Vector3 offset = new Vector3(Number(args, 0), Number(args, 1), Number(args, 2));
                // With move 0 0 6 0.5 there are 30 frames of 0.2 each: Frames moves and runs a
                // frame 29 times, the last step is added below and Execute's frame follows. The
                // Math.Max keeps at least one step, so a duration of 0 moves the whole offset at
                // once.
                int frames = Math.Max(1, FrameCount(args.Length > 3 ? Number(args, 3) : 1f));
                Frames(frames - 1, () => body.position = body.position + offset / frames);
                body.position = body.position + offset / frames;
                break;
            case "enter":
            case "exit":
                GameObject trigger = Active(args);
                GameObject player = PlayerCar().gameObject;
                // Both objects get the message: the trigger receives the player's collider and the
                // player receives the trigger's.
                string message = command == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                trigger.SendMessage(message, player.GetComponent<Collider>());
                player.SendMessage(message, trigger.GetComponent<Collider>());
                break;
            case "hit":
                GameObject other = Active(args);
                GameObject hitter = PlayerCar().gameObject;
                // Each side receives a Collision built from the other object.
                other.SendMessage("OnCollisionEnter", new Collision(hitter));
                hitter.SendMessage("OnCollisionEnter", new Collision(other));
                break;
            case "key":
                if (!Enum.TryParse(Word(args, 0), out KeyCode key))
                {
                    throw new Refused("no key " + args[0]);
                }
                // The key is held for exactly the one frame run here, so code that reads
                // Input.GetKey in that frame sees it down, while Execute's next frame sees it up.
                Input.SetKey(key, true);
                Engine.Frame(FrameTime);
                Input.SetKey(key, false);
                break;
            case "show":
                Show();
                break;
            case "look":
                Look(Active(args).transform, "");
                break;
            case "quit":
                Quitting = true;
                break;
            default:
                throw new Refused("unknown command; try wait, click, pick, car, move, enter, exit, hit, key, show, look or quit");
        }
    }

    static int FrameCount(float seconds)
    {
        // Rounds to the nearest whole frame, for example 0.01 s gives 0.6 and rounds to 1; an
        // exact half goes to the even number.
        return (int)Math.Round(seconds / FrameTime);
    }

    /// <summary>
    /// Runs that many frames, doing the step before each.
    /// </summary>
    static void Frames(int count, Action step)
    {
        // A zero or negative count runs nothing, and the loop stops as soon as a quit is raised
        // part-way.
        for (int i = 0; i < count && !Quitting; i++)
        {
            // The step comes before its frame, so that frame already sees the change.
            step?.Invoke();
            Engine.Frame(FrameTime);
        }
    }

    static float Number(string[] args, int index)
    {
        // Invariant culture reads 0.5 with a dot whatever the machine's locale, and
        // NumberStyles.Float also accepts a sign and an exponent.
        if (!float.TryParse(Word(args, index), NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        {
            throw new Refused("'" + args[index] + "' is not a number");
        }
        return number;
    }

    static string Word(string[] args, int index)
    {
        // Checking the length first makes a short command a refusal instead of an index error,
        // which is also why callers can use args[index] in their messages.
        if (index >= args.Length)
        {
            throw new Refused("needs more words; see the README");
        }
        return args[index];
    }

    static GameObject Active(string[] args)
    {
        GameObject found = GameObject.Find(Word(args, 0));
        if (found == null)
        {
            // The full object list, inactive objects included, tells an inactive object apart from
            // one that is absent.
            bool exists = Engine.Objects.Any(o => o.name == args[0]);
            throw new Refused(args[0] + (exists ? " is inactive" : " is not in this scene"));
        }
        return found;
    }

    /// <summary>
    /// Returns the controller of the first active object tagged Player, in creation order; that is
    /// null if the object has no RCC_CarControllerV3.
    /// </summary>
    static RCC_CarControllerV3 PlayerCar()
    {
        foreach (GameObject gameObject in Engine.Objects)
        {
            if (gameObject.CompareTag("Player") && gameObject.activeInHierarchy)
            {
                return gameObject.GetComponent<RCC_CarControllerV3>();
            }
        }
        throw new Refused("no player car in this scene");
    }

    /// <summary>
    /// Checks run in order: there must be an enabled Button, it must be interactable, and its
    /// centre must lie in a screen-sized rectangle centred on the origin. Only then is it selected
    /// and are its onClick listeners invoked directly.
    /// </summary>
    static void Click(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        if (button == null || !button.enabled)
        {
            throw new Refused(target.name + " is not a button");
        }
        if (!button.interactable)
        {
            throw new Refused(target.name + " is not interactable");
        }
        // If Kit.ScreenSize were 1920 by 1080, x would have to stay within ±960 and y within ±540.
        if (Math.Abs(target.transform.position.x) > Kit.ScreenSize.x / 2 || Math.Abs(target.transform.position.y) > Kit.ScreenSize.y / 2)
        {
            throw new Refused(target.name + " is off the screen");
        }
        // Selecting first means listeners that read EventSystem.current's selection see this
        // button.
        EventSystem.current.SetSelectedGameObject(target);
        button.onClick.Invoke();
    }

    static void Show()
    {
        // When no save is loaded, ?. gives null and the concatenation prints nothing after coins
        // and gems.
        Console.WriteLine("scene " + Engine.SceneName + ", coins " + SaveData.Instance?.Coins + ", gems " + SaveData.Instance?.Gems);
        foreach (GameObject gameObject in Engine.Objects)
        {
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            // Active cars are the active objects that have VinylWork; they are listed in creation
            // order, mixed with each object's active Text and Image lines.
            if (gameObject.GetComponent<VinylWork>() != null && gameObject.activeInHierarchy)
            {
                Console.WriteLine("  car " + gameObject.name);
            }
            if (text != null && text.isActiveAndEnabled)
            {
                Console.WriteLine("  " + gameObject.name + ": " + text.text);
            }
            if (image != null && image.isActiveAndEnabled)
            {
                // Describe's "image" prefix is replaced with the object's name and a colon.
                Console.WriteLine("  " + Describe(image).Replace("image", gameObject.name + ":"));
            }
        }
    }

    /// <summary>
    /// Prints the object, then each component that Describe knows, then recurses into the children
    /// with two more spaces; inactive children are still shown, marked (inactive).
    /// </summary>
    static void Look(Transform target, string indent)
    {
        GameObject gameObject = target.gameObject;
        Console.WriteLine(indent + gameObject.name + (gameObject.activeSelf ? "" : " (inactive)") + " at " + target.position + " facing " + target.eulerAngles);
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            string state = Describe(component);
            if (state != null)
            {
                Console.WriteLine(indent + "  " + state);
            }
        }
        foreach (Transform child in target)
        {
            Look(child, indent + "  ");
        }
    }

    /// <summary>
    /// The first matching case wins, so a Behaviour type placed after the Behaviour case would
    /// never be reached; a component that matches no case gives null, and Look skips it.
    /// </summary>
    static string Describe(Component component)
    {
        switch (component)
        {
            case Text text:
                return "text \"" + text.text + "\" " + text.color;
            case Image image:
                // "0.###" with invariant culture prints up to three decimals, so 0.5 stays 0.5 and
                // 1 prints as 1.
                return "image " + (image.sprite == null ? "no sprite" : image.sprite.name) + ", fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + ", " + image.color;
            case Slider slider:
                return "slider " + slider.value.ToString("0.###", CultureInfo.InvariantCulture);
            case Button button:
                return "button" + (button.interactable ? "" : " (not interactable)");
            case Renderer renderer:
                return "renderer" + (renderer.enabled ? "" : " (hidden)") + string.Concat(renderer.materials.Select(m =>
                    "\n    material " + m.name + " " + m.color + ", texture " + (m.GetTexture("_MainTex")?.name ?? "none") +
                    ", metallic " + m.GetFloat("_Metallic") + ", offset " + m.mainTextureOffset));
            case Rigidbody body:
                return "rigidbody gravity " + (body.useGravity ? "on" : "off") + ", velocity " + body.velocity;
            case Animator animator:
                return "animator " + (animator.enabled ? "on" : "off") + ", Point1 " + animator.GetBool("Point1") + ", Point2 " + animator.GetBool("Point2");
            case AudioSource audio:
                return "audio " + (audio.isPlaying ? "playing" : "stopped");
            case RCC_CarControllerV3 car:
                return "car speed " + car.speed + ", drifting " + car.driftingNow + ", control " + car.canControl + ", repair " + car.repairNow;
            case RCC_WheelCollider wheel:
                return "wheel camber " + wheel.camber + ", suspension " + wheel.wheelCollider.suspensionDistance + ", grounded " + wheel.wheelCollider.grounded;
            case RCC_Camera camera:
                return "camera " + camera.cameraMode + ", distance " + camera.TPSDistance.ToString("0.###", CultureInfo.InvariantCulture) + ", following " + (camera.playerCar == null ? "nothing" : camera.playerCar.name);
            case Behaviour behaviour:
                return behaviour.GetType().Name + (behaviour.enabled ? "" : " (disabled)");
            default:
                return null;
        }
    }
}

/// <summary>
/// A command that cannot be carried out, with the reason.
/// </summary>
public class Refused : Exception
{
    /// <summary>
    /// Execute catches this type and prints only its message, while any other exception is printed
    /// whole.
    /// </summary>
    public Refused(string message) : base(message)
    {
    }
}
