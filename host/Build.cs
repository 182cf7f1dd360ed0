// Host helpers: make objects, widgets and buttons in code, as the scene and prefab files held them.
using UnityEngine;

public static class Build
{
    /// <summary>
    /// Every helper here builds on this. The parent is set before the local position and a unit
    /// scale, so x and y are in the parent's space, and z is always 0. A child made inactive is
    /// switched off before callers add components, so their Awake waits until it or an ancestor is
    /// activated.
    /// </summary>
    public static GameObject Child(Transform parent, string name, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = Vector3.one;
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(Transform parent, string name, float x = 0, float y = 0, bool active = true) where T : Component
        => Child(parent, name, x, y, active).AddComponent<T>();

    public static UILabel Label(Transform parent, string name, string text = "", float x = 0, float y = 0)
    {
        var l = Add<UILabel>(parent, name, x, y);
        l.text = text;
        return l;
    }

    public static UISprite Sprite(Transform parent, string name, string sprite, float x = 0, float y = 0, bool active = true)
    {
        var s = Add<UISprite>(parent, name, x, y, active);
        s.spriteName = sprite;
        return s;
    }

    // A null target sends to the button's own object, as NGUI does.
    public static UIButtonMessage Msg(GameObject go, Component target, string fn, UIButtonMessage.Trigger t = UIButtonMessage.Trigger.OnClick)
    {
        var m = go.AddComponent<UIButtonMessage>();
        m.target = target != null ? target.gameObject : null;
        m.functionName = fn;
        m.trigger = t;
        return m;
    }

    /// <summary>
    /// Only a click trigger is set here; callers that need press or release change the trigger
    /// afterwards or add further messages with Msg.
    /// </summary>
    public static GameObject Button(Transform parent, string name, Component target, string fn, float x = 0, float y = 0, bool active = true)
    {
        var go = Child(parent, name, x, y, active);
        Msg(go, target, fn);
        return go;
    }

    public static UILabel LabelButton(Transform parent, string name, Component target, string fn, string text = "", float x = 0, float y = 0)
    {
        var l = Label(parent, name, text, x, y);
        Msg(l.gameObject, target, fn);
        return l;
    }

    public static UISlider Slider(Transform parent, string name, MonoBehaviour target = null, string fn = null, bool active = true)
    {
        var s = Add<UISlider>(parent, name, 0, 0, active);
        // A delegate is added only when a function name is given, so a slider made without one has
        // no change handler at all.
        if (fn != null) s.onChange.Add(new EventDelegate(target, fn));
        return s;
    }

    public static BoxCollider Box(Component c, float size)
    {
        var b = c.gameObject.AddComponent<BoxCollider>();
        // A z size of 0 makes a flat square hit area whose side is the given size, in the object's
        // local units.
        b.size = new Vector3(size, size, 0);
        return b;
    }

    // Same-named items in a row under one parent: Name[0], Name[1], ... on the command line.
    public static T[] Row<T>(Transform parent, string name, int count, float step = 120) where T : Component
    {
        var a = new T[count];
        // Items are centred on the parent. With count 3 and step 120, x is -120, 0 and 120; with
        // count 2 it is -60 and 60.
        for (int i = 0; i < count; i++) a[i] = Add<T>(parent, name, (i - (count - 1) / 2f) * step);
        return a;
    }
}
