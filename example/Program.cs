// The start: does the hosts' part for one script, named on the command line. It builds the
// script's scene as the engine's scene loader would, then runs typed commands as frames of 0.1 s:
// taps, waits, Vuforia's target lost or found, and messages from the app's Android side.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The constructor has already run one frame, so this first listing shows the state after each
// component's Start and first Update.
var scene = new Scene(args[0]);
Console.Write(scene.Show());
// Input is read until ReadLine returns null. Blank lines run no frame and print nothing; any other
// line is echoed, run, and followed by a full listing.
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line);
    scene.Run(line);
    Console.Write(scene.Show());
}

public class Scene
{
    /// <summary>
    /// Every command advances time by whole frames of this length.
    /// </summary>
    public const float FrameTime = 0.1f;
    /// <summary>
    /// Every Animation gets these four clips in this order. Show and the tests report the first one
    /// found playing in this order.
    /// </summary>
    public static readonly string[] Clips = { "Take 001", "Take 0010", "Take 0011", "Take 0012" };
    public readonly MonoBehaviour script;
    /// <summary>
    /// Counts the GameObjects made so far, to space them 200 apart on x at y 100: the first is at
    /// (100, 100), the second at (300, 100), the third at (500, 100). An array of three takes three
    /// slots in a row.
    /// </summary>
    int placed;

    public Scene(string scriptName)
    {
        // Empties the shared component list and started set, so components left by an earlier
        // Scene no longer get frames.
        PlayerLoop.Clear();
        // Resolves the name in the assembly that holds FlashingController; an unknown name throws
        // ArgumentException.
        var type = typeof(FlashingController).Assembly.GetType(scriptName) ?? throw new ArgumentException("no script named " + scriptName);
        script = (MonoBehaviour)new GameObject(scriptName).AddComponent(type);
        // Each public field whose type Make handles gets a fresh object; other fields keep their
        // initial values.
        foreach (var field in type.GetFields())
        {
            var value = Make(field.FieldType, field.Name);
            if (value != null) field.SetValue(script, value);
        }
        // The script and every object made for its fields are registered by now, so all of them
        // get Start in this same frame.
        PlayerLoop.Frame(FrameTime);
    }

    // Fills a public field by its type, as the scene file would.
    object Make(Type type, string name)
    {
        // An array always has three elements, each built by recursion under the field name plus
        // its index, such as Targets0, Targets1 and Targets2. GameObject elements start hidden,
        // while a single GameObject field starts shown.
        if (type.IsArray)
        {
            var items = Array.CreateInstance(type.GetElementType(), 3);
            for (int i = 0; i < 3; ++i)
            {
                var item = Make(type.GetElementType(), name + i);
                (item as GameObject)?.SetActive(false);
                items.SetValue(item, i);
            }
            return items;
        }
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(100 + 200 * placed++, 100, 0);
            return go;
        }
        if (type == typeof(Animation))
        {
            var animation = new GameObject(name).AddComponent<Animation>();
            // Each clip is 1 s long and plays from time 0. Advance stops a clip once it passes its
            // length, so an unreplayed Take 001 ends after about ten frames.
            foreach (var clip in Clips) animation.AddClip(new AnimationClip { length = 1 }, clip);
            animation.Play(Clips[0]);
            return animation;
        }
        if (type == typeof(Renderer))
        {
            var renderer = new GameObject(name).AddComponent<Renderer>();
            // Renderers start disabled; only the found command turns on the script's own Renderer
            // fields.
            renderer.enabled = false;
            return renderer;
        }
        if (type == typeof(FlashingController))
        {
            var hint = new GameObject(name).AddComponent<FlashingController>();
            // The hint's Renderer is built through Make too, so it also starts disabled and is
            // never null.
            hint.render = (Renderer)Make(typeof(Renderer), name);
            return hint;
        }
        // A null result makes the constructor leave the field as it was.
        return null;
    }

    public void Run(string command)
    {
        // The split is limited to two parts, so everything after the first space stays one
        // argument; "msg a b" passes "a b".
        var words = command.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "tap":
                var xy = words[1].Split(' ');
                // GetMouseButtonDown(0) is true only during this one frame; the next Frame without
                // a tap clears it.
                PlayerLoop.Frame(FrameTime, new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0));
                break;
            case "wait":
                // Frames = round(seconds / 0.1f). "wait 1" gives 9.99999985, which rounds to 10
                // frames; "wait 0.3" gives 3 frames; zero or negative runs none.
                for (int n = (int)Math.Round(double.Parse(words[1]) / FrameTime); n > 0; --n) PlayerLoop.Frame(FrameTime);
                break;
            case "lost":
            case "found":
                // Only fields typed exactly Renderer change, not the Renderer inside a
                // FlashingController. The frame that follows lets Update see the change.
                foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(Renderer)))
                    ((Renderer)field.GetValue(script)).enabled = words[0] == "found";
                PlayerLoop.Frame(FrameTime);
                break;
            case "msg":
                // Reaches every component on the script's GameObject, private AndroidMsg methods
                // too, with the text as a string.
                script.gameObject.SendMessage("AndroidMsg", words[1]);
                PlayerLoop.Frame(FrameTime);
                break;
            default:
                // An unknown command runs no frame.
                Console.WriteLine("commands: tap X Y, wait SECONDS, lost, found, msg TEXT");
                break;
        }
    }

    public string Show()
    {
        var lines = new List<string>();
        foreach (var field in script.GetType().GetFields())
        {
            var value = field.GetValue(script);
            // An array lists each element under the field's name. A null field becomes a
            // one-element array and prints as the name with nothing after it.
            foreach (var item in value as Array ?? new[] { value })
                lines.Add(field.Name + ": " + Describe(item));
        }
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }

    /// <summary>
    /// The FlashingController arm must come before the Renderer arm. Animation times print to one
    /// decimal.
    /// </summary>
    static string Describe(object item) => item switch
    {
        GameObject go => $"{go.name} at ({go.transform.position.x}, {go.transform.position.y}) {(go.activeSelf ? "shown" : "hidden")}",
        Animation animation => Clips.FirstOrDefault(animation.IsPlaying) is string clip
            ? $"playing {clip} at {animation[clip].time:0.0} s, speed {animation[clip].speed}" : "playing none",
        FlashingController hint => "hint " + (hint.render.enabled ? "lit" : "dark"),
        Renderer renderer => "renderer " + (renderer.enabled ? "on" : "off"),
        _ => item?.ToString()
    };
}
