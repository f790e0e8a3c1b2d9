/*
 * Runs the game without a screen, driven by standard input. Main builds the scene for the vehicle
 * type named by the first argument (cars if none) and prints Screen's text view. It then echoes
 * each input line, runs it through Do and prints the view again. Do turns a command into the
 * message the game would otherwise receive: a button handler found by reflection in Click, a
 * lifter button press, a collision or trigger event on a crate, the obstacle or the parking area.
 * After the command it advances one frame. Frame moves the vehicle by its velocity before calling
 * Engine.RunFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, runs the frames, takes a player's clicks and the physics
/// contacts from standard input, one command a line, and prints what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Only the first argument is used, and it must spell a VehicleTypes name exactly, or
        // Enum.Parse throws before any input is read.
        Start(args.Length > 0 ? args[0] : "cars");
        Console.WriteLine(Screen());
        string line;
        // Input stops being read at end of input, or once the game has asked to quit; the check
        // comes before each read.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // A failing command does not end the run. Its message is printed and the screen still
            // follows, but Do's closing frame is skipped for that command.
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(Screen());
        }
    }

    public static void Start(string vehicleType)
    {
        Scene.Build(Enum.Parse<VehicleManager.VehicleTypes>(vehicleType));
        // One frame wakes the scripts Scene created, so the first printed screen shows them set
        // up.
        Frame(0.02f);
    }

    static GUIController gui { get { return SingletonBehaviour<GUIController>.instance; } }

    static BaseVehicle vehicle { get { return SingletonBehaviour<VehicleManager>.instance.currentVehicle; } }

    /// <summary>
    /// The forks are reached through CarControl, so touch and untouch are meant for the cars
    /// vehicle only.
    /// </summary>
    static Collider forks { get { return vehicle.GetComponent<CarControl>().lifter.GetComponent<Collider>(); } }

    /// <summary>
    /// Looked up by tag on every use; Scene gives the collector object this tag.
    /// </summary>
    static Collider collector { get { return GameObject.FindGameObjectWithTag("CrateCollector").GetComponent<Collider>(); } }

    public static void Do(string command)
    {
        // Empty entries are dropped, so runs of spaces count as one. A blank line does nothing and
        // runs no frame.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Null when only the command word is given. Commands that parse it with int.Parse or
        // float.Parse then throw, and Main reports the error.
        string argument = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                Click(argument, words.Length > 2 ? words[2] : null);
                break;
            case "press":
            case "release":
                // Any argument other than "up" picks the Down button. The bool sent is true for
                // press and false for release.
                GameObject.Find(argument == "up" ? "Up" : "Down").SendMessage("OnPress", words[0] == "press");
                break;
            case "touch":
                // The crate gets the collision the forks would cause: the other object is the
                // forks, and the single contact's collider is the forks' collider.
                Crate(argument).SendMessage("OnCollisionEnter", new Collision { gameObject = forks.gameObject, contacts = new[] { new ContactPoint { otherCollider = forks } } });
                break;
            case "untouch":
                Crate(argument).SendMessage("OnTriggerExit", forks);
                break;
            case "collect":
                Crate(argument).SendMessage("OnTriggerEnter", collector);
                break;
            case "uncollect":
                Crate(argument).SendMessage("OnTriggerExit", collector);
                break;
            case "crash":
                // The Obstacle object gets the "Obstacle" layer in Scene, and BaseVehicle compares
                // that layer with TagManager.obstacleLayer before offering a continue.
                vehicle.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Obstacle") });
                break;
            case "park":
            case "unpark":
                // The vehicle's own collider is sent, which passes ParkingArea's IsCurrentVehicle
                // check.
                SingletonBehaviour<ParkingArea>.instance.SendMessage(words[0] == "park" ? "OnTriggerEnter" : "OnTriggerExit", vehicle.GetComponent<Collider>());
                break;
            case "speed":
                // Sets the velocity along the vehicle's facing; Frame then applies it on every
                // later frame.
                vehicle.rigidbody.velocity = vehicle.transform.forward * float.Parse(argument);
                break;
            case "wait":
                // Runs 0.1-second frames until the wait is covered. For "wait 0.25", waited takes
                // 0, 0.1 and 0.2, so three frames run. The 0.01 margin absorbs rounding in the
                // summed steps.
                for (float waited = 0; waited < float.Parse(argument) - 0.01f; waited += 0.1f)
                {
                    Frame(0.1f);
                }
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // Every command that returns normally ends with one more 0.02-second frame, so its effects
        // show in the next Screen.
        Frame(0.02f);
    }

    static GameObject Crate(string number)
    {
        // Crates are numbered from 1, in the order ParkingArea.StartGame listed the level's
        // crates. Until a game starts, palety has nothing to pick.
        return SingletonBehaviour<ParkingArea>.instance.palety[int.Parse(number) - 1].gameObject;
    }

    // A button's handler: a script on the clicked object, else GUIController's or the tutorial's.
    static void Click(string handler, string objectName)
    {
        GameObject clicked = objectName == null ? null : GameObject.Find(objectName);
        // Set even when no object was named, in which case it becomes null.
        UICamera.selectedObject = clicked;
        IEnumerable<Component> receivers = new Component[] { gui, gui.panelTutorial.GetComponent<TutorialController>() };
        if (clicked != null)
        {
            // The clicked object's scripts and those of its children come first, so their handler
            // wins over a same-named method on GUIController or the tutorial.
            receivers = clicked.GetComponentsInChildren<MonoBehaviour>().Concat(receivers);
        }
        foreach (Component receiver in receivers)
        {
            // Both public and private instance methods qualify. If several methods share the name,
            // GetMethod throws AmbiguousMatchException.
            MethodInfo method = receiver.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                // Every parameter gets the same value: the third word as a bool when it reads true
                // or false, otherwise the parameter's default. For example, "click Handler false"
                // passes false, and GameObject.Find("false") usually finds nothing.
                object[] arguments = method.GetParameters().Select(p => bool.TryParse(objectName, out bool flag) ? flag : p.DefaultValue).ToArray();
                // DoNotWrapExceptions lets the handler's own exception reach Main with its own
                // message, not wrapped in a TargetInvocationException.
                method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                return;
            }
        }
        throw new ArgumentException("no button calls " + handler);
    }

    // The physics engine's part: the vehicle moves at its velocity.
    static void Frame(float seconds)
    {
        // Before a game has spawned a vehicle there is nothing to move.
        if (vehicle != null)
        {
            // Scaled by timeScale, so a paused game (timeScale 0) leaves the vehicle in place. At
            // 5 units per second, a 0.1-second frame moves it 0.5.
            vehicle.transform.position += vehicle.rigidbody.velocity * seconds * Time.timeScale;
        }
        Engine.RunFrame(seconds);
    }

    /// <summary>
    /// The panels showing, each with its labels' texts and its sprites, then where the vehicle, its
    /// forks, the camera and the map pointers are.
    /// </summary>
    public static string Screen()
    {
        // The GUI tree comes first, then the camera line, then the vehicle and map lines when a
        // vehicle exists.
        var lines = new List<string>();
        Describe(gui.transform, "", lines);
        lines.Add("camera " + Camera.main.transform.position + (SingletonBehaviour<AdsManager>.instance.bannerShown ? ", banner" : ""));
        if (vehicle != null)
        {
            CarControl car = vehicle.GetComponent<CarControl>();
            PlaneControl plane = vehicle.GetComponent<PlaneControl>();
            // Fork height is printed with two decimals, and only for vehicles with CarControl;
            // fuel and throttle only for planes.
            lines.Add("vehicle " + vehicle.transform.position + (car == null ? "" : " forks " + car.lifter.transform.localPosition.y.ToString("F2")) +
                (plane == null ? "" : " fuel " + plane.fuelTime + " throttle " + plane.throttle) + ", parking type " + SingletonBehaviour<ParkingArea>.instance.parkingAreaType);
            // Lists the Map children that are active themselves, each with its name and world
            // position.
            lines.Add("map" + string.Concat(GameObject.Find("Map").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => " " + t.name + " " + t.position)));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Walks the GUI tree depth first and skips an inactive object along with everything under it.
    /// Each panel opens a new line "Name:". Every enabled label or sprite below it is appended to
    /// the last line as its path, with a label's text in quotes or a sprite's name in brackets.
    /// Paths restart at each panel, and the GUI root and the Content, Grid, Info and Stars holders
    /// add nothing to them. So a level button's score label reads "Level03/Label - score".
    /// </summary>
    static void Describe(Transform item, string prefix, List<string> lines)
    {
        if (!item.gameObject.activeSelf)
        {
            return;
        }
        string path = prefix + item.name, childPrefix = path + "/";
        if (item.GetComponent<PanelAnimation>() != null)
        {
            lines.Add(item.name + ":");
            childPrefix = "";
        }
        else if (item == gui.transform || new[] { "Content", "Grid", "Info", "Stars" }.Contains(item.name))
        {
            childPrefix = prefix;
        }
        UILabel label = item.GetComponent<UILabel>();
        UISprite sprite = item.GetComponent<UISprite>();
        if (label != null && label.enabled)
        {
            // Needs an earlier panel line to append to. Scene builds every label and sprite under
            // a panel.
            lines[lines.Count - 1] += " " + path + " \"" + label.text + "\"";
        }
        else if (sprite != null && sprite.enabled)
        {
            // A sprite with an empty name prints only its path.
            lines[lines.Count - 1] += " " + path + (sprite.spriteName == "" ? "" : " (" + sprite.spriteName + ")");
        }
        foreach (Transform child in item)
        {
            Describe(child, childPrefix, lines);
        }
    }
}
