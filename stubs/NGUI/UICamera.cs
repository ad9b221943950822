// Stand-in for NGUI's UICamera, written from the game's calls; it replaces NGUI. NGUI's camera finds
// the object under a touch and sends it the event messages (OnPress, OnClick, OnSelect, OnDrag, OnKey);
// here there is no pointer, so the host names the object: Click, Press, Drag, Select, Submit, Key and
// Type below are that way in, and the messages then go as NGUI sends them. A scene object outside
// the UI takes touches through its scripts (as NGUI's camera sends them to what it hits); a touch
// on one without any hits no widget: it is at that object's place on the screen and goes to
// fallThrough.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>Called for every object that is selected or loses the selection.</summary>
    public static BoolDelegate onSelect;

    /// <summary>The camera that sends the event being handled (the last one, after it).</summary>
    public static UICamera current;

    static GameObject mSelected;

    /// <summary>The object that takes the touches that hit no widget.</summary>
    public static GameObject fallThrough;

    public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }

    public static Camera currentCamera { get { return current != null ? current.cachedCamera : null; } }

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    void Awake() { if (!list.Contains(this)) list.Add(this); }

    void OnDestroy() { list.Remove(this); }

    /// <summary>The UI camera that draws the layer.</summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (var cam in list)
        {
            var c = cam.cachedCamera;
            if (c != null && (c.cullingMask & (1 << layer)) != 0) return cam;
        }
        return null;
    }

    /// <summary>The selected object: the last one pressed or selected; typed text goes to it.</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            var old = mSelected;
            mSelected = value;
            if (old != null)
            {
                Notify(old, "OnSelect", false);
                if (onSelect != null) onSelect(old, false);
            }
            if (value != null)
            {
                Notify(value, "OnSelect", true);
                if (onSelect != null) onSelect(value, true);
            }
        }
    }

    /// <summary>Sends a message to every script of an active object, as the engine's SendMessage
    /// does without requiring a receiver: the method of that name with the one argument, or none.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (current == null) current = first;
        SendMessage(go, funcName, obj);
    }

    /// <summary>Calls the method of that name on each script of the object.</summary>
    internal static void SendMessage(GameObject go, string funcName, object obj)
    {
        foreach (var mb in go.GetComponents<MonoBehaviour>()) Send(mb, funcName, obj);
    }

    static void Send(MonoBehaviour mb, string name, object arg)
    {
        for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name) continue;
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
                else if (ps.Length != 0) continue;
                try
                {
                    m.Invoke(mb, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException, mb);
                }
                return;
            }
        }
    }

    // The host's way in. An object is reached when it is active and its collider, if it has one,
    // is enabled, as a touch reaches only what NGUI's raycast hits.

    /// <summary>The active object of that name, or at that path from a root ("UI Root/Panel/Button").
    /// NAME#N is the Nth (from 1) of the active objects of that name: in the scene's order for a
    /// bare name ("UI_SingleNote#2"), among its parent's children in a path ("UI Root/ui_society/m_Cell#2").</summary>
    public static GameObject Find(string name)
    {
        if (name == null || name.IndexOf('#') < 0) return GameObject.Find(name);
        var parts = name.TrimStart('/').Split('/');
        var all = Object.FindObjectsOfType<Transform>();
        IEnumerable<Transform> among = parts.Length == 1 ? all : System.Array.FindAll(all, t => t.parent == null);
        Transform found = null;
        foreach (var part in parts)
        {
            int hash = part.LastIndexOf('#');
            if (found != null && hash < 0) found = found.Find(part);
            else
            {
                int n = hash < 0 ? 1 : int.Parse(part.Substring(hash + 1), System.Globalization.CultureInfo.InvariantCulture);
                var partName = hash < 0 ? part : part.Substring(0, hash);
                var named = new List<Transform>();
                foreach (Transform t in among ?? (System.Collections.IEnumerable)found)
                    if (t.name == partName && t.gameObject.activeInHierarchy) named.Add(t);
                found = n >= 1 && n <= named.Count ? named[n - 1] : null;
            }
            if (found == null) return null;
            among = null;
        }
        return found.gameObject.activeInHierarchy ? found.gameObject : null;
    }

    static bool Reachable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        var col = go.GetComponent<Collider>();
        return col == null || col.enabled;
    }

    /// <summary>The object that a touch on go reaches: go itself, in the UI or with a script;
    /// else fallThrough, with the pointer at go's place as the camera that draws it shows it.</summary>
    static GameObject Touched(GameObject go)
    {
        if (go == null || go.GetComponents<MonoBehaviour>().Length > 0) return go;
        foreach (var cam in list)
            if (go.transform.IsChildOf(cam.transform.root)) return go;
        Camera drawing = null;
        foreach (var c in Object.FindObjectsOfType<Camera>())
            if (c.isActiveAndEnabled && (c.cullingMask & (1 << go.layer)) != 0 && !list.Exists(u => u.gameObject == c.gameObject)
                && (drawing == null || c.depth > drawing.depth)) drawing = c;
        if (drawing != null) EngineLoop.MoveMouse(drawing.WorldToScreenPoint(go.transform.position));
        return fallThrough;
    }

    public static bool Click(string name) { return Click(Find(name)); }

    /// <summary>A touch that presses and lets go on the object: OnPress(true), OnSelect, OnPress(false), OnClick.</summary>
    public static bool Click(GameObject go)
    {
        go = Touched(go);
        if (!Press(go, true)) return false;
        Press(go, false);
        Notify(go, "OnClick", null);
        return true;
    }

    public static bool Press(string name, bool pressed) { return Press(Find(name), pressed); }

    public static bool Press(GameObject go, bool pressed)
    {
        go = Touched(go);
        if (!Reachable(go)) return false;
        current = first;
        Notify(go, "OnPress", pressed);
        if (pressed) selectedObject = go;
        return true;
    }

    public static bool Drag(string name, Vector2 delta) { return Drag(Find(name), delta); }

    /// <summary>A touch that presses the object, moves by delta and lets go: no click follows.</summary>
    public static bool Drag(GameObject go, Vector2 delta)
    {
        go = Touched(go);
        if (!Press(go, true)) return false;
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        Notify(go, "OnDragEnd", null);
        Press(go, false);
        return true;
    }

    public static bool Select(string name) { return Select(Find(name)); }

    public static bool Select(GameObject go)
    {
        if (!Reachable(go)) return false;
        current = first;
        selectedObject = go;
        return true;
    }

    /// <summary>Selects the object and sends it the Return key, as the keyboard's submit does.</summary>
    public static bool Submit(string name)
    {
        if (!Select(Find(name))) return false;
        Key(KeyCode.Return);
        return true;
    }

    /// <summary>Sends a key to the selected object (OnKey).</summary>
    public static void Key(KeyCode key)
    {
        current = first;
        Notify(mSelected, "OnKey", key);
    }

    /// <summary>Types text into the selected input; false when no input is selected.</summary>
    public static bool Type(string text)
    {
        var input = UIInput.selection;
        if (input == null) return false;
        input.Insert(text);
        return true;
    }
}
