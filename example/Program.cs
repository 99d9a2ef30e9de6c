/*
 * Runs the game from the console. It registers the scenes, loads the one named by the first
 * argument or ToSTART, and then takes one input line per batch of frames. Each line sets the held
 * keys and runs that many frames. It then prints the frame count, the active scene, the sounds and
 * scene loads of that batch, and every object that has a game script, sound source or camera.
 * Reading stops at end of input or once a script quits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: builds the scenes, feeds the keys typed on each line to the frame loop and prints what
// a player would see. A line is the keys held, joined by +, or - for none, then a frame count.
var names = new Dictionary<string, KeyCode> {
    ["Left"] = KeyCode.LeftArrow, ["Right"] = KeyCode.RightArrow, ["Up"] = KeyCode.UpArrow, ["Down"] = KeyCode.DownArrow,
    ["Space"] = KeyCode.Space, ["Return"] = KeyCode.Return, ["Escape"] = KeyCode.Escape, ["Tab"] = KeyCode.Tab,
};
// Must come before Load, which looks the scene up in Host.scenes by name.
Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "ToSTART");
int frame = 0;
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int count = 1;
    // For example, "Right+Space 30" holds both keys for 30 frames, "- 5" holds none for 5, and
    // "Up" runs one frame. A count of zero or less runs no frame but still prints a report.
    if (words.Length is < 1 or > 2 || words.Length == 2 && !int.TryParse(words[1], out count)
        || words[0] != "-" && !words[0].Split('+').All(names.ContainsKey)) {
        Console.WriteLine($"can't read '{line}', skipped");
        continue;
    }
    // The set is the same for every frame of the batch. A key therefore reads as newly pressed
    // only on the first of those frames, and only if the line before did not hold it.
    Host.keys = words[0] == "-" ? new HashSet<KeyCode>() : words[0].Split('+').Select(k => names[k]).ToHashSet();
    for (int i = 0; i < count && !Host.quit; i++, frame++) {
        Host.Frame();
    }

    Console.WriteLine($"frame {frame}, scene {SceneManager.GetActiveScene().name}{(Host.quit ? ", quit" : "")}");
    if (Host.sounds.Count > 0) {
        Console.WriteLine("  sounds: " + string.Join(", ", Host.sounds));
    }
    if (Host.loaded.Count > 0) {
        Console.WriteLine("  loaded: " + string.Join(", ", Host.loaded));
    }
    // Cleared after printing so that each report lists only what happened during its own batch.
    Host.sounds.Clear();
    Host.loaded.Clear();
    foreach (var g in UnityEngine.Object.FindObjectsOfType(typeof(Component)).Cast<Component>().GroupBy(c => c.gameObject)) {
        // Game scripts are told apart from engine parts by the assembly that holds DollCTRL.
        if (!g.Any(c => c is MonoBehaviour && c.GetType().Assembly == typeof(DollCTRL).Assembly || c is AudioSource || c is Camera)) {
            continue;
        }
        Transform t = g.Key.transform;
        string s = $"  {g.Key.name} ({t.position.x:0.##}, {t.position.y:0.##}) rot {t.eulerAngles.z:0.#} scale {t.localScale.x:0.##}";
        s += g.Key.layer != 0 ? $" layer {g.Key.layer}" : "";
        foreach (Component c in g) {
            s += c switch {
                AudioSource a => $" volume {a.volume:0.###} pitch {a.pitch:0.###}{(a.isPlaying ? " playing" : "")}",
                Camera cam => $" rect ({cam.rect.x:0.###}, {cam.rect.y:0.###}, {cam.rect.width:0.###}, {cam.rect.height:0.###}) depth {cam.depth}",
                SpriteRenderer r when r.color.a < 1 => $" alpha {r.color.a:0.##}",
                MonoBehaviour m => Values(m),
                _ => "",
            };
        }
        Console.WriteLine(s);
    }
}

// A script's public values, and the shader of the material it keeps.
static string Values(MonoBehaviour m) {
    string s = "";
    // Non-public fields are read too, but only to find a kept Material; of the plain values, only
    // public numbers and strings are printed.
    foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
        if (f.IsPublic && (f.FieldType.IsPrimitive || f.FieldType == typeof(string))) {
            s += $" {f.Name} {f.GetValue(m):0.###}";
        }
        else if (f.GetValue(m) is Material mat) {
            s += $" {mat.shader.name} ({mat.values.Count} values)";
        }
    }
    foreach (PropertyInfo p in m.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
        s += $" {p.Name} {p.GetValue(m):0.###}";
    }
    return s;
}
