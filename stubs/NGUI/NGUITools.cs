// Stand-in for NGUI's NGUITools: activation, adding a prefab's clone as a child, destroying, finding
// a component up the hierarchy.
using System.Linq;
using UnityEngine;

public static class NGUITools
{
    /// <summary>Activates the object with all its descendants, or deactivates it.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (!go) return;
        if (state) foreach (var g in go.Tree().Skip(1).ToList()) g.SetActive(true);
        go.SetActive(state);
    }

    public static void SetActiveSelf(GameObject go, bool state) => go.SetActive(state);

    /// <summary>A clone of the prefab, placed under the parent at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        var t = go.transform;
        if (parent) t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }

    /// <summary>A game object leaves its parent at once (so layouts skip it) and is destroyed at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go && go.transform.parent != null)
        {
            go.SetActive(false);
            go.transform.SetParent(null, false);
        }
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component => go ? go.GetComponentInParent<T>() : null;

    // Lays the active children out in order, one step apart (UIGrid, UITable).
    internal static void LayOut(Transform parent, Vector3 step)
    {
        int i = 0;
        foreach (Transform t in parent)
            if (t.gameObject.activeSelf) t.localPosition = step * i++;
    }
}
