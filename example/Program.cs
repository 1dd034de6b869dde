// The start: boots the game as Unity would, then passes on a player's actions, one a line, from a script file or standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main(string[] args)
    {
        // Set by Application.quitting so the read loop stops after the game quits.
        bool quit = false;
        Application.quitting += () => quit = true;
        // One EngineLoop.Step follows the boot, as one follows each action in Execute, so the
        // first action meets the scene after a step.
        GameScenes.Boot();
        EngineLoop.Step();
        // A first argument is read as the path of a script file; with none, actions come from
        // standard input.
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // quit is checked before each read, so no further line is read once the game has quit. End
        // of input also ends the loop.
        for (string line; !quit && (line = input.ReadLine()) != null;)
            Host.Execute(line);
    }
}

public static class Host
{
    /// <summary>
    /// Printed by the help action.
    /// </summary>
    public const string Help = @"tap <Type.Method> [args]  the method a button's onClick calls (on the open scene's object of that type)
tap <path>                tap a button by its object path (Root/Child/...)
slide <path> <value>      move a slider
press <button>            press a button of the open native dialog or share sheet
hold|release <button>     a virtual input button: Jump, RotateBack, RotateFront
back                      the Android back key
device <model>            the device's model (an Amazon one makes an Amazon device)
pose <path> <x> <y> <z> <pitch>   place a body (pitch: degrees about x)
hit <path> <path>         a physics contact between two bodies
enter|exit <path> <path>  a trigger contact begins or ends
wait <seconds>            run the frames
show [path prefix]        the screen: texts, buttons, sliders, bars, sounds
body <path>               a body's pose, forces and animator flags
save                      the save data";

    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. "slide  A/B  0.5" gives
        // slide, A/B and 0.5, but no path or argument can contain a space.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without an echo or a step.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        // Errors print with "! ". The inner exception is preferred, so a method called by
        // reflection reports its own message. A missing argument shows as an index error.
        try { Run(words[0], words.Skip(1).ToArray()); }
        catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
        // The step runs even after an error.
        EngineLoop.Step();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find finds only active objects, and a miss becomes an ArgumentException naming
    /// the path.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);

    static void Run(string command, string[] args)
    {
        switch (command)
        {
            // A dot with no slash means Type.Method, for example "tap GDK_MainMenu.BuyAllInapps".
            // Any path containing a slash goes to the next case, even if it has a dot.
            case "tap" when args[0].Contains('.') && !args[0].Contains('/'): Call(args[0], args.Skip(1).ToArray()); break;
            case "tap":
                var button = Find(args[0]).GetComponent<Button>();
                // A missing or non-interactable button is an error instead of a silent no-op.
                if (button == null || !button.interactable) throw new ArgumentException(args[0] + " is not a button that can be tapped");
                // Calls the click listeners directly, with no pointer event.
                button.onClick.Invoke();
                break;
            // Setting Slider.value clamps to the slider's range and calls onValueChanged when the
            // value changes.
            case "slide": Find(args[0]).GetComponent<Slider>().value = Number(args[1]); break;
            case "press": if (!NPBinding.UI.Press(args[0])) throw new ArgumentException("no open dialog with the button " + args[0]); break;
            case "hold": CrossPlatformInputManager.SetButtonDown(args[0]); break;
            case "release": CrossPlatformInputManager.SetButtonUp(args[0]); break;
            // All words are joined, so a model name with spaces stays whole.
            case "device": SystemInfo.deviceModel = string.Join(" ", args); break;
            // Escape is held for exactly one step, then released.
            case "back": Input.SetKey(KeyCode.Escape, true); EngineLoop.Step(); Input.SetKey(KeyCode.Escape, false); break;
            case "pose":
                var body = Find(args[0]).transform;
                body.position = new Vector3(Number(args[1]), Number(args[2]), Number(args[3]));
                // Only pitch is set; yaw and roll become 0.
                body.rotation = Quaternion.Euler(Number(args[4]), 0, 0);
                break;
            case "hit":
            case "enter":
            case "exit":
                GameObject a = Find(args[0]), b = Find(args[1]);
                string message = command == "hit" ? "OnCollisionEnter" : command == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                // Both objects receive the message, each naming the other: a hit passes a
                // Collision built from the other, and enter or exit passes the other's Collider.
                a.SendMessage(message, command == "hit" ? new Collision(b) : (object)b.GetComponent<Collider>());
                b.SendMessage(message, command == "hit" ? new Collision(a) : (object)a.GetComponent<Collider>());
                break;
            case "wait": EngineLoop.Run(Number(args[0])); break;
            // With no prefix, the empty string matches every path.
            case "show": Show(args.FirstOrDefault() ?? ""); break;
            case "body":
                var go = Find(args[0]);
                var rb = go.GetComponent<Rigidbody>();
                var animator = go.GetComponent<Animator>();
                // The rigidbody and animator parts appear only when those components are present.
                // The animator part lists which of the five named bools are true.
                Console.WriteLine($"  {args[0]} at {go.transform.position} pitch {go.transform.eulerAngles.x:0.#}, rotation.x {go.transform.rotation.x:0.###}" +
                    (rb ? $", kinematic {rb.isKinematic}, constraints {rb.constraints}, force {rb.force}, impulse {rb.impulse}, torque {rb.torque}" : "") +
                    (animator ? ", animator " + string.Join(" ", new[] { "flipsit", "jump", "flip", "land", "trmpjmp" }.Where(animator.GetBool)) : ""));
                break;
            case "save": Console.WriteLine("  " + JsonUtility.ToJson(SaveData.Instance)); break;
            case "help": Console.WriteLine(Help); break;
            default: throw new ArgumentException("unknown action; try help");
        }
    }

    // Calls Type.Method with the given arguments on the active object of that type (or the static method).
    static void Call(string name, string[] args)
    {
        // Splits at the last dot, so the method name has no dots.
        string typeName = name.Substring(0, name.LastIndexOf('.')), methodName = name.Substring(name.LastIndexOf('.') + 1);
        // Searches the game's assembly and UnityEngine's for the first type with that simple name.
        // First throws if there is none.
        var type = new[] { typeof(GDK_MainMenu).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == typeName);
        // The first public method with that name that can take this many arguments: at least as
        // many parameters, with a default for each one not given. For example, M(int a, bool b =
        // true) matches one argument.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .First(m => m.Name == methodName && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
        // Static methods get a null target; instance methods run on the first active object of the
        // type.
        object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + typeName);
        // Missing arguments take their defaults. Enums are parsed by name and other types by
        // Convert with invariant culture, for example "2" to int 2.
        var values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
            : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, values);
    }

    /// <summary>
    /// Root-first names joined by "/", the same form tap and Find take.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    // Under a canvas group faded out.
    static bool Hidden(Transform t) => t != null && (t.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha == 0f || Hidden(t.parent));

    static void Show(string prefix)
    {
        // Coins print empty when SaveData.Instance is null.
        Console.WriteLine($"  scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, coins {SaveData.Instance?.Coins}");
        // Only the parents are checked for hiding, so a faded group itself still shows, with its
        // alpha.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => Path(t).StartsWith(prefix) && !Hidden(t.parent)))
        {
            var go = t.gameObject;
            string shown = "";
            // A button's own label prints in brackets with the button instead of on its own. A
            // text's colour prints only when it is not white.
            if (go.GetComponent<Text>() is Text text && (t.parent == null || t.parent.GetComponent<Button>() == null))
                shown += $" \"{text.text}\"" + (text.color != Color.white ? " " + text.color : "") + (text.enabled ? "" : " (hidden)");
            if (go.GetComponent<Button>() is Button button)
                shown += $" [{button.GetComponentInChildren<Text>()?.text}]" + (button.interactable ? "" : " (disabled)");
            if (go.GetComponent<Slider>() is Slider slider) shown += $" slider {slider.value:0.##}";
            // A full image is left out; only a partly filled one is shown, as a bar.
            if (go.GetComponent<Image>() is Image image && image.fillAmount < 1f) shown += $" bar {image.fillAmount:0.##}";
            if (go.GetComponent<CanvasGroup>() is CanvasGroup group && (group.alpha < 1f || !group.interactable)) shown += $" alpha {group.alpha:0.##}";
            // Shown when the source has a clip or has played a one-shot.
            if (go.GetComponent<AudioSource>() is AudioSource audio && (audio.clip || audio.lastOneShot))
                shown += $" sound {audio.clip?.name} {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume:0.##}, last effect {audio.lastOneShot?.name}";
            // Objects with nothing to show are left out.
            if (shown != "") Console.WriteLine("  " + Path(t) + ":" + shown);
        }
    }
}
