// Stand-in for NGUI's NGUITools, written from the game's calls; it replaces NGUI. Making children,
// turning objects on and off, layers and the camera of a layer.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent) { return AddChild(parent, null); }

    /// <summary>A copy of prefab (or a new object) under parent, at its origin, on its layer.</summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        var go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (prefab != null) go.name = prefab.name;
        if (parent != null)
        {
            var t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>The first component of type T on the object or one of its parents.</summary>
    public static T FindInParents<T>(this GameObject go) where T : Component
    {
        for (var t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            var c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        var t = go.transform;
        for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        var t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>Destroys the object; a GameObject leaves its parent at once, so that a grid no longer counts it.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.SetParent(null);
        Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0) Destroy(t.GetChild(0).gameObject);
    }

    /// <summary>The camera that draws the layer, the UI's cameras first.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        var ui = UICamera.FindCameraForLayer(layer);
        if (ui != null) return ui.cachedCamera;
        foreach (var cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & (1 << layer)) != 0) return cam;
        return null;
    }
}
