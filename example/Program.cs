// The example host: starts the game at the menu scene and turns typed commands, one a line, from
// standard input or the file named as its argument, into what the engine would deliver: button
// presses, tilts, keys, frames and collisions.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts at the menu with a scene change, so that frame's Start calls run before the first typed
/// command.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // A file named as the first argument is read instead of standard input; any further
        // arguments are ignored.
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scenes.Register();
        // The menu is loaded through Run, not Engine.Load, so Run sees the scene change and runs
        // the first frame, calling each menu script's Start.
        Run("load", "menu");
        string line;
        // Reading stops at end of input or once a script's Application.Quit has set Engine.quit,
        // even if lines are left.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // Only the first two words are used, the command and one argument; a one-word line
            // passes a null argument.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                {
                    Run(words[0], words.Length > 1 ? words[1] : null);
                }
            }
            catch (Exception e)
            {
                // A method run through reflection throws TargetInvocationException, so the inner
                // exception holds the real message; a bad line is reported and the next line still
                // runs.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string command, string arg)
    {
        // Engine.Load swaps in a new list, so comparing references detects every load, including a
        // reload of the same scene.
        var scene = Engine.scene;
        switch (command)
        {
            case "load": Application.LoadLevel(arg); break;
            // With no argument int.Parse throws and an error line is printed; zero or a negative
            // count runs no frame.
            case "frames": for (int n = int.Parse(arg); n > 0; n--) Engine.Frame(); break;
            case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
            case "axis": Input.axes["Horizontal"] = Number(arg); break;
            // The key stays pressed until the next frame ends, when Engine.Frame clears the keys.
            case "key": Input.Press(Enum.Parse<KeyCode>(arg)); break;
            case "hit": Scenes.Hit(Number(arg)); break;
            case "pass": Scenes.Pass(); break;
            case "show": Show(); break;
            default: Press(command, arg); break;
        }
        // A loaded scene shows its first frame before anything can be pressed in it.
        if (Engine.scene != scene)
        {
            Engine.Frame();
        }
    }

    static float Number(string arg)
    {
        return float.Parse(arg, CultureInfo.InvariantCulture);
    }

    /// <summary>Presses the button that calls this public method of this script in the scene.</summary>
    static void Press(string command, string arg)
    {
        // A button command reads Type.Method, such as MainMenu.cars; its script is the first
        // component with that type name, in scene order.
        var name = command.Split('.');
        var script = Engine.scene.Select(obj => obj.GetComponent(name[0])).FirstOrDefault(found => found != null);
        var method = script?.GetType().GetMethod(name[name.Length - 1]);
        // The part count is checked after the lookup, so a name with no dot or too many dots gets
        // the same refusal.
        if (method == null || name.Length != 2)
        {
            throw new ArgumentException("no button " + command + " in scene " + Engine.sceneName);
        }
        var parameters = method.GetParameters();
        // An int first parameter gets the argument parsed, so MainMenu.selectLevelNo 3 passes 3;
        // any other parameter gets the text as given, null when absent.
        object value = parameters.Length == 0 ? null : parameters[0].ParameterType == typeof(int) ? int.Parse(arg) : arg;
        method.Invoke(script, parameters.Length == 0 ? null : new[] { value });
    }

    static void Show()
    {
        var objects = Engine.scene;
        Console.WriteLine("scene: " + Engine.sceneName);
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.saved.Select(pref => pref.Key + "=" + pref.Value)));
        Console.WriteLine("active: " + string.Join(", ", objects.Where(obj => obj.activeSelf).Select(obj => obj.name)));
        Console.WriteLine("hidden: " + string.Join(", ", objects.Where(obj => !obj.activeSelf).Select(obj => obj.name)));
        foreach (var text in objects.Select(obj => obj.GetComponent<Text>()).Where(text => text != null))
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        var buttons = objects.Select(obj => obj.GetComponent<Button>()).Where(button => button != null && button.interactable);
        Console.WriteLine("pressable: " + string.Join(", ", buttons.Select(button => button.gameObject.name)));
        if (Scenes.player != null)
        {
            // Stage scenes carry PlayerMovement1 and the s_2 scene PlayerMovement, so the count
            // comes from whichever one the car has.
            var count = Scenes.player.GetComponent<PlayerMovement1>()?.count ?? Scenes.player.GetComponent<PlayerMovement>().count;
            var position = Scenes.player.transform.position;
            var speed = Scenes.player.GetComponent<Rigidbody>().velocity.magnitude;
            Console.WriteLine(FormattableString.Invariant($"player: count {count:F2}, speed {speed:F1}, position ({position.x:F1}, {position.y:F1}, {position.z:F1})"));
        }
    }
}
