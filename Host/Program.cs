// The start: plays the game on the engine stand-in from typed commands (shared/DESIGN.md, "Host").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads the two optional flags, builds the first scene, then runs one typed command per input
    /// line and prints its output. It stops on "quit", at end of input, or once the application
    /// asks to quit. It always returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        // The data folder defaults to ".idlebattle" in the user's profile folder; "--data <path>"
        // replaces it.
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".idlebattle");
        for (int i = 0; i < args.Length; i++)
        {
            // The ++i consumes the path so it isn't read as a flag. A trailing "--data" with no
            // value is ignored and the default is kept.
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--offline") Application.internetReachability = NetworkReachability.NotReachable;
        }
        Start(data);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.Write(Run(line));
        }
        return 0;
    }

    public static void Start(string dataPath)
    {
        // Both values are assigned before Scenes.Register and LoadScene, so every scene built
        // afterwards already sees them.
        Application.persistentDataPath = dataPath;
        Application.version = "1.0.0";
        Scenes.Register();
        SceneManager.LoadScene("Load");
    }

    // 1行のコマンドを実行し、表示する文字を返す
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the words. The command word is
        // always words[0].
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // rest keeps the spacing that follows the command word, so paths to names containing
        // spaces, such as "Main Camera", stay whole.
        var rest = line.Trim().Substring(words[0].Length).Trim();
        // InvariantCulture makes "0.5" parse as one half whatever the machine's locale is.
        var f = CultureInfo.InvariantCulture;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 30 per second, rounded: "wait 0.5" runs 15 frames, and
                // a bare "wait" runs 30.
                Frames(words.Length > 1 ? (int)Math.Round(float.Parse(words[1], f) * 30) : 30);
                return "";
            case "click":
            {
                var go = Lookup(rest);
                if (go is null) return $"no such object: {rest}\n";
                // The object is refused when it is inactive in the hierarchy, has no Button, or
                // the Button isn't interactable, just as a real tap could not press it.
                if (!go.activeInHierarchy || !go.TryGetComponent<Button>(out var b) || !b.interactable) return $"not pressable: {rest}\n";
                b.onClick.Invoke();
                Frames(1);
                return "";
            }
            case "slide":
            {
                // The value is the last word and the path is everything before the last space. For
                // example, "slide UI/Option/Vertical/BGM/Slider 0.3" sets that slider to 0.3.
                var path = rest.Substring(0, rest.LastIndexOf(' '));
                var go = Lookup(path);
                if (go is null || !go.TryGetComponent<Slider>(out var s)) return $"no such object: {path}\n";
                s.value = float.Parse(words[^1], f);
                Frames(1);
                return "";
            }
            case "flick":
            {
                // The four numbers are start x, start y, end x, end y. The mouse is pressed at the
                // start, moved to the end, then released, one frame each. TouchManager therefore
                // attacks with end minus start, so "flick 100 200 300 200" hits with (200,0,0).
                var v = words.Skip(1).Select(w => float.Parse(w, f)).ToArray();
                Input.SetMouse(true, new Vector3(v[0], v[1], 0));
                Frames(1);
                Input.SetMouse(true, new Vector3(v[2], v[3], 0));
                Frames(1);
                Input.SetMouse(false, new Vector3(v[2], v[3], 0));
                Frames(1);
                return "";
            }
            // Only "key escape" is handled; any other key falls through to "unknown command".
            case "key" when words.Length == 2 && words[1] == "escape":
                Input.PressKey(KeyCode.Escape);
                Frames(1);
                return "";
            case "pause":
                // Pause sends focus-lost before pause, and resume sends the same pair in reverse
                // order. No frame is run by either.
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Broadcast("OnApplicationPause", true);
                return "";
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                return "";
            case "show":
            {
                var sb = new StringBuilder();
                // With no path, every root of every loaded scene is listed; with a path, only that
                // object's subtree is listed.
                if (rest.Length == 0)
                    foreach (var go in Roots()) Show(go, go.name, sb);
                else if (Lookup(rest) is GameObject go) Show(go, rest, sb);
                else return $"no such object: {rest}\n";
                return sb.ToString();
            }
            case "sound":
            {
                var sb = new StringBuilder();
                foreach (var go in Roots()) Sound(go, sb);
                return sb.ToString();
            }
            default:
                return $"unknown command: {words[0]}\n";
        }
    }

    static void Frames(int n)
    {
        // Stops early once quit is requested, so a long wait doesn't outlast the game.
        for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Frame();
    }

    static IEnumerable<GameObject> Roots() =>
        Enumerable.Range(0, SceneManager.sceneCount).SelectMany(i => SceneManager.GetSceneAt(i).GetRootGameObjects());

    static IEnumerable<GameObject> Children(GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject);

    // 探すだけで作らない
    static GameObject Lookup(string path)
    {
        var parts = path.Split('/');
        // An active root with that name wins over an inactive one of the same name. Below the
        // root, the first child with the matching name is taken whatever its active state.
        var go = Roots().FirstOrDefault(r => r.name == parts[0] && r.activeSelf) ?? Roots().FirstOrDefault(r => r.name == parts[0]);
        foreach (var part in parts.Skip(1))
        {
            // A missing link anywhere along the path makes the whole lookup return null.
            if (go is null) return null;
            go = Children(go).FirstOrDefault(c => c.name == part);
        }
        return go;
    }

    static void Show(GameObject go, string path, StringBuilder sb)
    {
        // An inactive object hides its whole subtree from the listing.
        if (!go.activeInHierarchy) return;
        // Newlines become spaces so that each output line describes exactly one object.
        if (go.TryGetComponent<Text>(out var t) && t.enabled) sb.Append($"{path}: {t.text.Replace("\n", " ")}\n");
        if (go.TryGetComponent<Button>(out var b)) sb.Append($"{path} [{(b.interactable ? "button" : "button off")}]\n");
        foreach (var c in Children(go)) Show(c, path + "/" + c.name, sb);
    }

    static void Sound(GameObject go, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        foreach (var a in go.GetComponents<AudioSource>())
            foreach (var (clip, loop) in a.Sounding())
                sb.Append($"{clip.name} volume {a.volume:0.##} loop {(loop ? "on" : "off")}\n");
        foreach (var c in Children(go)) Sound(c, sb);
    }
}
