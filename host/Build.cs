// The host doing the engine's part: helpers that build scene objects and prefabs in code (scene/prefab assets are not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates game objects in code and wires their fields. Go makes an inactive object under an
/// optional parent and adds components; Child and Ui build on it and then set the active state,
/// while Prefab asks PlayerLoop for the object. Set writes a field or property by name, searching
/// up through the base types, and passes the value through Convert so it fits the member's type.
/// </summary>
public static class Build
{
    /// <summary>
    /// DeclaredOnly, together with the base-type walk in Set, reaches private members declared on
    /// base classes.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject Go(string name, GameObject parent = null, params Type[] comps)
    {
        var go = new GameObject(name);
        // The object is created inactive and gets its components while inactive; Child and Ui then
        // set its final state.
        go.SetActive(false);
        // false keeps the local values, so a new child starts at its parent's origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    public static GameObject Prefab(string name, params Type[] comps)
    {
        var go = PlayerLoop.NewPrefab(name);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] comps)
    {
        var go = Go(name, parent, comps);
        go.SetActive(true);
        return go;
    }

    public static T Set<T>(T target, string field, object value)
    {
        // Searches the runtime type first, then each base type in turn; at each level a field wins
        // over a property, and the first match ends the search.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, All);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return target; }
            var p = t.GetProperty(field, All);
            if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return target; }
        }
        // If no level has a writable member by that name, this throws, naming the runtime type.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    static object Convert(object v, Type to)
    {
        // A null, or a value that already fits, is stored unchanged.
        if (v == null || to.IsInstanceOfType(v)) return v;
        // Arrays are built element by element, each converted to the element type, so a
        // List<Transform> fits a Transform[] field.
        if (to.IsArray && v is IEnumerable a)
        {
            var items = new List<object>();
            foreach (var x in a) items.Add(x);
            var arr = Array.CreateInstance(to.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], to.GetElementType()), i);
            return arr;
        }
        // Likewise into a List<T>: a Transform[] becomes a new list of the same items.
        if (to.IsGenericType && to.GetGenericTypeDefinition() == typeof(List<>) && v is IEnumerable e)
        {
            var el = to.GetGenericArguments()[0];
            var list = (IList)Activator.CreateInstance(to);
            foreach (var x in e) list.Add(Convert(x, el));
            return list;
        }
        // Enums accept a name as a string or an underlying number.
        if (to.IsEnum) return v is string s ? Enum.Parse(to, s) : Enum.ToObject(to, v);
        // A GameObject gives its component of the field's type, and a component gives its
        // GameObject or a sibling component; the result is null when that component is absent.
        if (v is GameObject g && typeof(Component).IsAssignableFrom(to)) return g.GetComponent(to);
        if (v is Component c && to == typeof(GameObject)) return c.gameObject;
        if (v is Component c2 && typeof(Component).IsAssignableFrom(to)) return c2.GetComponent(to);
        // Otherwise, an implicit or explicit operator on the target type is tried, taking the
        // value itself or a primitive it converts to.
        foreach (var op in to.GetMethods(BindingFlags.Public | BindingFlags.Static))
            if ((op.Name == "op_Implicit" || op.Name == "op_Explicit") && op.ReturnType == to)
            {
                var ps = op.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(v)) return op.Invoke(null, new[] { v });
                if (ps.Length == 1 && ps[0].ParameterType.IsPrimitive && v is IConvertible)
                    return op.Invoke(null, new[] { System.Convert.ChangeType(v, ps[0].ParameterType) });
            }
        // The last resort is ChangeType, which throws for types it cannot convert.
        return System.Convert.ChangeType(v, to);
    }

    // A UI object (RectTransform), active unless said otherwise.
    public static GameObject Ui(GameObject parent, string name, bool active = true, params Type[] comps)
    {
        // RectTransform is added first, before the other components.
        var go = Go(name, parent, typeof(RectTransform));
        foreach (var t in comps) go.AddComponent(t);
        go.SetActive(active);
        return go;
    }

    // A button, shown by its label; the object is named after the method its click calls (click Type.<method>).
    public static GameObject Btn(GameObject parent, string method, string label)
    {
        return Text(parent, "Btn." + method, label).gameObject;
    }

    public static Sprite Blank(string name) { return new Sprite(name); }

    public static AudioClip Clip(string name) { return new AudioClip(name, 1f); }

    public static Text Text(GameObject parent, string name, string text = "", bool active = true)
    {
        var t = Ui(parent, name, active, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(GameObject parent, string name, bool active = true)
    {
        return Ui(parent, name, active, typeof(Image)).GetComponent<Image>();
    }

    public static GameObject Sprite(GameObject parent, string name, string sprite, float x, float y, bool active = true)
    {
        var go = Go(name, parent, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = Blank(sprite);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    public static T Circle<T>(GameObject go, float radius, bool trigger = true) where T : Collider2D
    {
        var c = go.AddComponent<T>();
        // Only circle colliders take the radius; for any other collider it is ignored.
        if (c is CircleCollider2D cc) cc.radius = radius;
        // Colliders made here are triggers by default.
        c.isTrigger = trigger;
        return c;
    }
}
