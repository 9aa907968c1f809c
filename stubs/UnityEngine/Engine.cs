// Stand-in for the Unity engine (not the engine itself): the frame loop, scene loading, input,
// GUI, picking, resources and the console, kept to what the scripts in src/ call. Engine is the
// host's side: the starting code registers the scenes, sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
    public static readonly List<GameObject> live = new List<GameObject>();
    public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    // What the last frame's OnGUI drew, and the clips started since the host last cleared it.
    public static readonly List<string> drawn = new List<string>();
    public static readonly List<string> started = new List<string>();
    public static bool quit;
    internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
    internal static int pendingLevel = -1;
    internal static bool clickUsed;

    // A GameObject that is not in the scene: Find does not see it and it gets no Update.
    public static GameObject Prefab(string name) {
        return new GameObject(name, false);
    }

    // One frame: the Starts not yet run, every Update, every OnGUI, then destroys and level loads.
    public static void Frame(float seconds) {
        LoadPendingLevel();
        Time.deltaTime = seconds * Time.timeScale;
        List<MonoBehaviour> unstarted;
        while ((unstarted = Behaviours(false)).Count > 0) {
            foreach (MonoBehaviour b in unstarted) {
                b.started = true;
                Call(b, "Start");
            }
        }
        foreach (MonoBehaviour b in Behaviours(true)) {
            Call(b, "Update");
        }
        drawn.Clear();
        clickUsed = false;
        foreach (MonoBehaviour b in Behaviours(true)) {
            Call(b, "OnGUI");
        }
        for (int i = destroys.Count - 1; i >= 0; i--) {
            if (destroys[i].Value <= 0f) {
                Remove(destroys[i].Key);
                destroys.RemoveAt(i);
            } else {
                destroys[i] = new KeyValuePair<GameObject, float>(destroys[i].Key, destroys[i].Value - Time.deltaTime);
            }
        }
        Input.previousHeld = Input.held;
        Input.keyPressed = KeyCode.None;
        LoadPendingLevel();
    }

    private static void LoadPendingLevel() {
        if (pendingLevel >= 0) {
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject g in live.ToArray()) {
                g.destroyed = true;
            }
            live.Clear();
            destroys.Clear();
            scenes[level]();
        }
    }

    private static void Remove(GameObject g) {
        g.destroyed = true;
        live.Remove(g);
        if (g.transform.parent != null) {
            g.transform.parent.children.Remove(g.transform);
        }
        foreach (Transform child in g.transform.children.ToArray()) {
            Remove(child.gameObject);
        }
    }

    private static List<MonoBehaviour> Behaviours(bool started) {
        List<MonoBehaviour> list = new List<MonoBehaviour>();
        foreach (GameObject g in live.ToArray()) {
            foreach (Component c in g.components) {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && b.started == started && !g.destroyed) {
                    list.Add(b);
                }
            }
        }
        return list;
    }

    // As in the engine, an exception in a script is logged and the frame goes on.
    private static void Call(MonoBehaviour b, string method) {
        if (!b.gameObject.live || b.gameObject.destroyed) {
            return;
        }
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try {
            if (m != null) {
                m.Invoke(b, null);
            }
        } catch (TargetInvocationException e) {
            Console.WriteLine("Exception in " + b.GetType().Name + "." + method + ": " + e.InnerException);
        }
    }
}

public static class Application {
    // Ends the current scene at the end of the frame and builds the registered scene number level.
    public static void LoadLevel(int level) {
        Engine.pendingLevel = level;
    }

    public static void Quit() {
        Engine.quit = true;
    }
}

public static class Time {
    public static float deltaTime;
    public static float timeScale = 1f;
}

public static class Screen {
    public static int width { get { return 1920; } }
    public static int height { get { return 1080; } }
}

// State that the host sets before a frame; the mouse is in pixels from the bottom left.
public static class Input {
    public static Vector3 mousePosition;
    public static bool held;
    internal static bool previousHeld;
    public static KeyCode keyPressed;

    public static int touchCount { get { return 0; } }

    public static bool GetMouseButton(int button) { return button == 0 && held; }
    public static bool GetMouseButtonDown(int button) { return button == 0 && held && !previousHeld; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && !held && previousHeld; }
    public static bool GetKeyDown(KeyCode key) { return key == keyPressed; }
}

public static class GUI {
    // True in the frame in which the left button goes down inside the rect (GUI y counts from the
    // top); as in the engine, the first button that takes the click uses it up.
    public static bool Button(Rect rect, string text, GUIStyle style) {
        Label(rect, text, style);
        if (!Engine.clickUsed && Input.GetMouseButtonDown(0)
            && rect.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) {
            Engine.clickUsed = true;
            return true;
        }
        return false;
    }

    public static void Label(Rect rect, string text, GUIStyle style) {
        if (text.Length > 0) {
            Engine.drawn.Add("\"" + text + "\"");
        }
    }

    public static void DrawTexture(Rect rect, Texture2D texture) {
        Engine.drawn.Add(texture.name);
    }
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
        return Raycast(ray, out hit, distance, -1);
    }

    // The highest live collider on a layer in the mask whose unit square holds the ray's board point.
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
        hit = new RaycastHit();
        float best = float.MinValue;
        foreach (GameObject g in Engine.live) {
            Collider c = g.GetComponent<Collider>();
            Vector3 p = g.transform.position;
            if (c && ((1 << g.layer) & layerMask) != 0
                && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.z - ray.origin.z) <= 0.5f
                && p.y <= ray.origin.y && ray.origin.y - p.y <= distance && p.y > best) {
                best = p.y;
                hit.collider = c;
            }
        }
        return hit.collider;
    }
}

public static class Debug {
    public static void Log(object message) {
        Console.WriteLine(message);
    }
}

// Reads files under Resources/ beside the running program: .xml as a TextAsset, .wav as an
// AudioClip named after its file, its length taken from the WAV header.
public static class Resources {
    private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

    public static Object Load(string path) {
        string file = Path.Combine(Root, path);
        if (File.Exists(file + ".xml")) {
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".xml") };
        }
        return File.Exists(file + ".wav") ? Clip(file + ".wav") : null;
    }

    public static Object[] LoadAll(string path, Type type) {
        List<Object> found = new List<Object>();
        string folder = Path.Combine(Root, path);
        if (type == typeof(AudioClip) && Directory.Exists(folder)) {
            foreach (string file in Directory.GetFiles(folder, "*.wav", SearchOption.AllDirectories)) {
                found.Add(Clip(file));
            }
        }
        return found.ToArray();
    }

    private static AudioClip Clip(string file) {
        byte[] wav = File.ReadAllBytes(file);
        int byteRate = BitConverter.ToInt32(wav, 28);
        int pos = 12;
        while (pos + 8 <= wav.Length && System.Text.Encoding.ASCII.GetString(wav, pos, 4) != "data") {
            pos += 8 + BitConverter.ToInt32(wav, pos + 4);
        }
        int dataSize = pos + 8 <= wav.Length ? BitConverter.ToInt32(wav, pos + 4) : 0;
        return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)dataSize / byteRate };
    }
}

}
