/*
 * Drives the game from standard input: Main resets everything through Start, then hands each line
 * to Command, which changes Input, Application or wheel state and plays frames through
 * Engine.Frame, printing whatever the command returns. Commands that act over time turn seconds
 * into a frame count. Touches, keys and mouse flags are cleared once their frames have played,
 * while axes, tilt, slip and wheel state stay until changed. Show reads the scene and the game
 * scripts' static fields into a text report and clears the engine's records, so each report lists
 * only what happened since the one before. The lifted set remembers which cars are raised between
 * wheels commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: starts the game in MainMenu, turns input commands into touches, clicks,
/// axes, wheel contacts and trigger or collision messages, plays frames, and prints the state.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every number read from a command and printed by Show goes through the invariant culture, so
    /// "0.5" parses and prints the same on any machine.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Root objects raised by a "wheels … air" command; membership makes the 5-unit lift or drop
    /// happen once per change rather than once per wheel or per call.
    /// </summary>
    static readonly HashSet<GameObject> lifted = new HashSet<GameObject>();

    public static void Main()
    {
        // Start runs before the first line, so every run begins from MainMenu with cleared prefs
        // and input.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var output = Command(line);
            // Most commands return an empty string and so print nothing; only errors, unknown
            // commands and show produce a line.
            if (output.Length > 0)
                Console.WriteLine(output);
            // Checked after every command, so a game script that sets quitting ends the run with
            // "quit" even when more lines follow.
            if (Application.quitting)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    /// <summary>A fresh start of the program: empty prefs and input, MainMenu loaded and started.</summary>
    public static void Start()
    {
        // Scenes are registered only on the first Start; later calls reuse the registered
        // builders.
        if (Engine.scenes.Count == 0)
            Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        // Android is the default platform, so Tap sends touches unless a "platform" command picks
        // a Windows one.
        Application.platform = RuntimePlatform.Android;
        Application.quitting = false;
        Input.touches = new Touch[0];
        Input.axes.Clear();
        Input.acceleration = Vector3.zero;
        Application.LoadLevel("MainMenu");
        // Two frames are played before any command, and the records those frames left are cleared
        // so the first show lists only what commands caused.
        Engine.Frame();
        Engine.Frame();
        Engine.records.Clear();
    }

    public static string Command(string line)
    {
        // A null separator array splits on any whitespace, and empty entries are dropped, so "
        // tap   Play " gives ["tap", "Play"].
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return "";
        switch (w[0])
        {
            case "platform":
                // The name must match a RuntimePlatform member exactly, e.g. "platform
                // WindowsPlayer" makes Tap click with the mouse.
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]);
                return "";
            case "load":
                Application.LoadLevel(w[1]);
                Frames(1);
                return "";
            case "tap":
                return Tap(w[1]);
            case "touch":
                // Syntax "touch <phase> <x> <y> <seconds>": the same touch is held unchanged for
                // the whole frame count.
                Hold((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1]), new Vector2(F(w[2]), F(w[3])), Count(F(w[4])));
                return "";
            case "swipe":
                // Syntax "swipe <x1> <y1> <x2> <y2> <seconds>"; the seconds set only the number of
                // Moved frames.
                Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), Count(F(w[5])));
                return "";
            case "axis":
                Input.axes[w[1]] = F(w[2]);
                return "";
            case "tilt":
                // Only the x component of the acceleration is set; y and z stay 0.
                Input.acceleration = new Vector3(F(w[1]), 0, 0);
                return "";
            case "key":
                // The key counts as pressed down for exactly one frame.
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Frames(1);
                Input.keysDown.Clear();
                return "";
            case "wheels":
                // Any second word other than "ground" puts the wheels in the air.
                Wheels(F(w[1]), w[2] == "ground");
                return "";
            case "slip":
                // Slip goes to every active wheel and stays until the next slip command, since
                // Wheels does not touch it.
                foreach (var wheel in Active<WheelCollider>())
                    wheel.groundHit.sidewaysSlip = F(w[1]);
                return "";
            case "enter":
            case "hit":
                // "enter" sends trigger messages and "hit" sends collision messages.
                return Contact(w[1], w[0] == "enter");
            case "wait":
                Frames(Count(F(w[1])));
                return "";
            case "gizmos":
                // Calls OnDrawGizmos on the behaviours of active objects directly, without playing
                // a frame.
                foreach (var behaviour in Engine.Behaviours())
                    if (behaviour.gameObject.active)
                        Engine.Call(behaviour, "OnDrawGizmos", null);
                return "";
            case "show":
                return Show();
        }
        return "unknown command: " + line;
    }

    static float F(string text) { return float.Parse(text, Inv); }

    /// <summary>
    /// Rounds to the nearest whole frame and never returns less than one; e.g. with a frame time of
    /// 0.02 s, 0.5 s gives 25 frames and 0.001 s gives 1.
    /// </summary>
    static int Count(float seconds) { return Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime)); }

    static void Frames(int count)
    {
        // Stops early once a script sets quitting, so no frame runs after a quit.
        for (int i = 0; i < count && !Application.quitting; i++)
            Engine.Frame();
    }

    static List<T> Active<T>() where T : Component
    {
        // Looks only at each active object's own component, not its children's, and takes at most
        // one per object.
        return Engine.objects.Where(o => o.active).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    static void Hold(TouchPhase phase, Vector2 at, int frames)
    {
        // Only one touch exists at a time, and its phase stays the same for every frame of the
        // hold.
        Input.touches = new[] { new Touch { phase = phase, position = at } };
        Frames(frames);
        // Emptied afterwards so later frames see no touch.
        Input.touches = new Touch[0];
    }

    static void Swipe(Vector2 from, Vector2 to, int frames)
    {
        // A swipe takes frames + 2 frames in all: Began at the start, evenly spaced Moved steps,
        // then Ended at the end.
        Hold(TouchPhase.Began, from, 1);
        for (int i = 1; i <= frames; i++)
            Hold(TouchPhase.Moved, new Vector2(from.x + (to.x - from.x) * i / frames, from.y + (to.y - from.y) * i / frames), 1);
        Hold(TouchPhase.Ended, to, 1);
    }

    /// <summary>A touch that begins at the object's centre and ends the next frame, or a click on WindowsPlayer.</summary>
    static string Tap(string name)
    {
        // Searches all objects, inactive ones included, and takes the first with that name.
        var go = Engine.objects.Find(o => o.name == name);
        if (go == null)
            return "no object " + name;
        var gui = go.GetComponent<GUITexture>();
        Vector2 at = go.transform.position;
        if (gui != null)
            at = new Vector2(at.x * Screen.width + gui.pixelInset.x + gui.pixelInset.width / 2, at.y * Screen.height + gui.pixelInset.y + gui.pixelInset.height / 2);
        // Only the two Windows platforms use the mouse; every other platform gets touches.
        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            Hold(TouchPhase.Began, at, 1);
            Hold(TouchPhase.Ended, at, 1);
            return "";
        }
        Input.mouse = at;
        Input.mouseDown = Input.mouseHeld = true;
        // The mouse is down and held for one frame, then released for a second frame.
        Frames(1);
        Input.mouseDown = Input.mouseHeld = false;
        Input.mouseUp = true;
        Frames(1);
        Input.mouseUp = false;
        return "";
    }

    /// <summary>Every wheel's rpm and ground contact; in the air the cars are lifted out of reach of the ground.</summary>
    static void Wheels(float rpm, bool ground)
    {
        foreach (var wheel in Active<WheelCollider>())
        {
            var root = wheel.transform;
            // Climbs to the root so the whole car moves rather than one wheel.
            while (root.parent != null)
                root = root.parent;
            // HashSet Add and Remove return true only when membership changes, so the four wheels
            // of one car raise it once, and "ground" lowers only a car that was raised.
            if (ground ? lifted.Remove(root.gameObject) : lifted.Add(root.gameObject))
                root.position = root.position + Vector3.up * (ground ? -5 : 5);
            var centre = wheel.transform.TransformPoint(wheel.center);
            wheel.rpm = rpm;
            wheel.isGrounded = ground;
            // The contact point is straight below the wheel centre at y 0, the top of the ground
            // box the scenes build.
            wheel.groundHit.point = new Vector3(centre.x, 0, centre.z);
        }
    }

    /// <summary>The player car meets the object: both get the trigger or collision message.</summary>
    static string Contact(string name, bool trigger)
    {
        // The first active object tagged Player stands for the car.
        var car = Engine.objects.Find(o => o.active && o.tag == "Player");
        var other = Engine.objects.Find(o => o.active && o.name == name);
        // A missing car, a missing object, or an object without an enabled collider yields the
        // error text instead of any message.
        if (car == null || other == null || other.collider == null || !other.collider.enabled)
            return "nothing named " + name + " to meet";
        if (trigger)
        {
            car.SendMessage("OnTriggerEnter", other.collider);
            // Each side receives the other's collider, as a real trigger contact would give.
            other.SendMessage("OnTriggerEnter", car.collider);
        }
        else
        {
            // The Collision carries only the other game object.
            car.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
            other.SendMessage("OnCollisionEnter", new Collision { gameObject = car });
        }
        // One frame is played so the scripts' reactions show up in the next report.
        Frames(1);
        return "";
    }

    /// <summary>
    /// Prints up to two decimals with no trailing zeros, e.g. 2 as "2" and 3.14159 as "3.14".
    /// </summary>
    static string N(float value) { return value.ToString("0.##", Inv); }

    static void Line(StringBuilder s, string title, IEnumerable<string> items)
    {
        var list = items.ToList();
        // Empty sections are left out, so the report lists only what is present.
        if (list.Count > 0)
            s.Append(title).Append(": ").Append(string.Join(" | ", list)).Append('\n');
    }

    public static string Show()
    {
        var s = new StringBuilder();
        var active = Engine.objects.Where(o => o.active).ToList();
        s.Append("scene " + Application.loadedLevelName + "  time " + N(Time.time) + "  timeScale " + N(Time.timeScale) + "\n");
        // Newlines inside a text become spaces so each section stays on one line.
        Line(s, "texts", Active<GUIText>().Select(t => t.name + " \"" + t.text.Replace("\n", " ") + "\""));
        // Gray buttons show no colour, blue ones show " blue", and any other colour is printed in
        // full.
        Line(s, "buttons", Active<GUITexture>().Select(t => t.name + "[" + t.texture.name + "]" + (t.color.Equals(Color.gray) ? "" : t.color.Equals(Color.blue) ? " blue" : " " + t.color)));
        Line(s, "shown", Active<Renderer>().Select(r => r.name + "[" + r.material.mainTexture.name + "]"));
        Line(s, "draws", Engine.draws);
        Line(s, "prefs", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value));
        s.Append("state: carIndex " + Menu.carIndex + " scenIndex " + Gallery.scenIndex + " game_over " + Crash.game_over + " fuel " + N(Healthbar.healthWidth)
            + " star " + LevelCompleted.star + " engine " + N(PlayerCar_Script.EngineTorque) + "/" + N(PlayerCar_Script.MaxEngineRPM) + "/" + N(PlayerCar_Script.MinEngineRPM)
            + " speedo " + N(Speedo.speed) + " sound " + (AudioListener.pause ? "paused" : "on") + "\n");
        // A car here is any active object with a Rigidbody and at least one WheelCollider among
        // its children.
        foreach (var car in active.Where(o => o.rigidbody != null && o.GetComponentsInChildren(typeof(WheelCollider)).Length > 0))
        {
            // Reflection finds the first child behaviour with a CurrentGear field, public or not,
            // so different car scripts report their gear without a shared type.
            var gear = car.GetComponentsInChildren(typeof(MonoBehaviour)).Select(b => new { b, f = b.GetType().GetField("CurrentGear", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) })
                .Where(x => x.f != null).Select(x => x.f.GetValue(x.b)).FirstOrDefault();
            s.Append(car.name + ":" + (gear == null ? "" : " gear " + gear) + " mass " + N(car.rigidbody.mass) + " velocity " + car.rigidbody.velocity + " rotation " + car.transform.eulerAngles + "\n");
            Line(s, "  wheels", car.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>()
                .Select(w => w.name + " torque " + N(w.motorTorque) + " brake " + N(w.brakeTorque) + " steer " + N(w.steerAngle) + " radius " + N(w.radius)));
            Line(s, "  meshes", car.GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject).Where(o => o.name.EndsWith("Mesh"))
                .Select(o => o.name + " at " + o.transform.position + " rotation " + o.transform.eulerAngles));
        }
        Line(s, "turned", active.Where(o => o.GetComponent<Rotation>() != null || o.GetComponent<SwipeControl>() != null)
            .Select(o => o.name + (o.GetComponent<SwipeControl>() == null ? "" : " value " + o.GetComponent<SwipeControl>().value) + " rotation " + o.transform.eulerAngles));
        Line(s, "emitters", active.Select(o => o.GetComponent<ParticleEmitter>()).Where(p => p != null).Select(p => p.name + (p.emit ? " emitting" : " stopped")));
        // Clones are counted by name, e.g. three objects named "Coin5(Clone)" give "Coin5(Clone)
        // x3".
        Line(s, "copies", active.Where(o => o.name.EndsWith("(Clone)")).GroupBy(o => o.name).Select(g => g.Key + " x" + g.Count()));
        Line(s, "since last show", Engine.records);
        // Clearing here makes the next report start from an empty list.
        Engine.records.Clear();
        // The final newline is trimmed because Main's WriteLine adds one.
        return s.ToString().TrimEnd('\n');
    }
}
