// Stand-in for the Unity engine (not the engine itself): scene objects, components and assets,
// kept to the members that the scripts in src/ call. Live objects sit in Engine.live.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;

    // As in the engine, a destroyed object compares equal to null and tests false.
    public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == (object)b : !Alive(b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return Alive(o); }
    private static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

    public static void Destroy(Object obj) { Destroy(obj, 0f); }

    // Takes effect at the end of the frame, or once the delay in scaled seconds has run out.
    public static void Destroy(Object obj, float t) {
        GameObject go = obj as GameObject;
        // Only a GameObject is queued, so destroying a component does nothing here, whereas Unity
        // removes that component from its object.
        if (go) {
            Engine.destroys.Add(new KeyValuePair<GameObject, float>(go, t));
        }
    }

    // Makes a live copy of a (not live) prefab, with its children and its components' field values.
    public static Object Instantiate(Object original) {
        return ((GameObject)original).Copy(null);
    }
}

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool live;
    public int layer;

    public GameObject(string name) : this(name, true) {
    }

    internal GameObject(string name, bool live) {
        this.name = name;
        this.live = live;
        AddComponent<Transform>();
        if (live) {
            Engine.live.Add(this);
        }
    }

    public Transform transform { get { return GetComponent<Transform>(); } }

    public Camera camera { get { return GetComponent<Camera>(); } }

    public static GameObject Find(string name) {
        return Engine.live.Find(g => g.name == name);
    }

    public T GetComponent<T>() where T : Component {
        foreach (Component c in components) {
            if (c is T) {
                return (T)c;
            }
        }
        return null;
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    internal GameObject Copy(Transform parent) {
        GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name, true);
        copy.components.Clear();
        foreach (Component c in components) {
            Component clone = c.Clone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.transform.children = new List<Transform>();
        copy.transform.parentTransform = parent;
        if (parent != null) {
            parent.children.Add(copy.transform);
        }
        foreach (Transform child in transform.children) {
            child.gameObject.Copy(copy.transform);
        }
        return copy;
    }
}

public class Component : Object {
    public GameObject gameObject;
    internal bool started;

    public Transform transform { get { return gameObject.transform; } }

    public new string name { get { return gameObject.name; } set { gameObject.name = value; } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

    internal Component Clone() {
        // Fields are copied as they stand, so one that refers into the original still does,
        // whereas Unity's Instantiate points such references at the copy's own objects.
        Component c = (Component)MemberwiseClone();
        c.started = false;
        return c;
    }
}

public class Transform : Component {
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    internal Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;

    public Vector3 position {
        get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
        set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
    }

    public Quaternion rotation {
        get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    // Setting the parent keeps the world position and rotation.
    public Transform parent {
        get { return parentTransform; }
        set {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null) {
                value.children.Add(this);
            }
            position = p;
            rotation = r;
        }
    }

    public Transform Find(string name) {
        // Matches direct children by exact name only, whereas Unity's Transform.Find also follows
        // paths with slashes.
        return children.Find(t => t.gameObject.name == name);
    }

    public void LookAt(Vector3 point) {
        rotation = Quaternion.LookRotation(point - position);
    }

    public void LookAt(Transform target) {
        LookAt(target.position);
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
}

public class Behaviour : Component {
    /// <summary>
    /// The engine calls scripts without reading this flag, so a disabled behaviour still gets
    /// Start, Update and OnGUI, which Unity would skip.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
}

public class Light : Behaviour {
    public float intensity;
}

public class Rigidbody : Component {
    public bool useGravity = true;
}

public class Projector : Behaviour {
}

// Covers a unit square round its object's position, seen from above.
public class Collider : Component {
}

public class Camera : Behaviour {
    // A plain top-down view: screen pixel (x, y) is board point ((x - 560) / 100, (y - 940) / 100),
    // and the ray goes straight down to it from the camera's height.
    public Ray ScreenPointToRay(Vector3 p) {
        return new Ray(new Vector3((p.x - 560) / 100f, transform.position.y, (p.y - 940) / 100f));
    }
}

public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool playOnAwake;
    public float volume = 1f;
    public float pan;
    public bool isPlaying;

    public void Play() {
        // isPlaying stays true after the clip's length has passed, unlike Unity, where it turns
        // false when playback ends.
        isPlaying = true;
        Engine.started.Add(string.Format("{0} {1:0.00}", clip.name, volume));
    }
}

public class AudioClip : Object {
    public float length;
}

public class TextAsset : Object {
    public string text;
}

public class Texture2D : Object {
    public Texture2D(int width, int height) {
    }
}

public class GUIStyleState {
    public Color textColor;
}

public class GUIStyle {
    public GUIStyleState normal = new GUIStyleState();
    public TextAnchor alignment;
    public int fontSize;
}

}
